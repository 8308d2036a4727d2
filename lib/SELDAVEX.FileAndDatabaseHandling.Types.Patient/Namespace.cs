namespace SELDAVEX.FileAndDatabaseHandling.Types.Patient
{
}
