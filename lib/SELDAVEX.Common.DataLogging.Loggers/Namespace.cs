namespace SELDAVEX.Common.DataLogging.Loggers
{
}
