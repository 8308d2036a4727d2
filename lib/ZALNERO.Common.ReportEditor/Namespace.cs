namespace ZALNERO.Common.ReportEditor
{
}
