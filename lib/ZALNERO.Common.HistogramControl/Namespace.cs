namespace ZALNERO.Common.HistogramControl
{
}
