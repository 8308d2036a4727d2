namespace ZALNERO.Common.Core.Defines
{
}
