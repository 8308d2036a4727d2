namespace IA.ReportEditor
{
}
