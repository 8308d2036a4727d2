namespace IA.ReportEditor.Tools
{
}
