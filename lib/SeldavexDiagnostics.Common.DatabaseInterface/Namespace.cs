namespace SeldavexDiagnostics.Common.DatabaseInterface
{
}
