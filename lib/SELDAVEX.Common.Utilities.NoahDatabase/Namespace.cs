namespace SELDAVEX.Common.Utilities.NoahDatabase
{
}
