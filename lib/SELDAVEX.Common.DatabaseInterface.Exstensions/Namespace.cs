namespace SELDAVEX.Common.DatabaseInterface.Exstensions
{
}
