namespace ZALNERO.Common.HitRemCommon.PercentileAnalysis
{
}
