namespace SELDAVEX.Common.DatabaseInterface.NoahLibAL
{
}
