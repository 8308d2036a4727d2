namespace SELDAVEX.Common
{
}
