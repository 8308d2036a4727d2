namespace SELDAVEX.Common.ImageUtility
{
}
