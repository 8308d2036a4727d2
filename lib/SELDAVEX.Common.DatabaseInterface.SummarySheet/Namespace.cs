namespace SELDAVEX.Common.DatabaseInterface.SummarySheet
{
}
