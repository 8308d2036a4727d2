namespace IA.ReportEditor.ContextTables
{
}
