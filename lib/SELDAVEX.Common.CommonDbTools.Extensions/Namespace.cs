namespace SELDAVEX.Common.CommonDbTools.Extensions
{
}
