namespace SeldavexDiagnostics.Common.SpecificDatabaseInterface.Attributes
{
}
