namespace ZALNERO.Common.Core.Logging
{
}
