namespace ZALNERO.Common.ReportEditor.Interface
{
}
