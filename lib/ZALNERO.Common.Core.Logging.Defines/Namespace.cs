namespace ZALNERO.Common.Core.Logging.Defines
{
}
