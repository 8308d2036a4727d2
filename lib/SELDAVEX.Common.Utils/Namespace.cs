namespace SELDAVEX.Common.Utils
{
}
