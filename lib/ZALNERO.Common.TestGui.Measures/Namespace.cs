namespace ZALNERO.Common.TestGui.Measures
{
}
