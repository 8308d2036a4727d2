namespace SELDAVEX.Common.DatabaseInterface.QueryObjectsLevel2
{
}
