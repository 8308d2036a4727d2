namespace SELDAVEX.Common.Framework
{
}
