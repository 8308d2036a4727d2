namespace ZALNERO.Common.IaGraph.Curves
{
}
