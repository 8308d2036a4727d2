namespace SELDAVEX.Common.SpecificDatabaseInterface.Attributes
{
}
