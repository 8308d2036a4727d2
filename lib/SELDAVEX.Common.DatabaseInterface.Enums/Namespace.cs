namespace SELDAVEX.Common.DatabaseInterface.Enums
{
}
