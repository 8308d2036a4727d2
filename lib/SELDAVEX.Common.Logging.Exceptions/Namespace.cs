namespace SELDAVEX.Common.Logging.Exceptions
{
}
