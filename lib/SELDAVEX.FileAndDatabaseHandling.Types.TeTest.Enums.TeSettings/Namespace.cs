namespace SELDAVEX.FileAndDatabaseHandling.Types.TeTest.Enums.TeSettings
{
}
