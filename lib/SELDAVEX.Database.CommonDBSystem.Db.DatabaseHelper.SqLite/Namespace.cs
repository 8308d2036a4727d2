namespace SELDAVEX.Database.CommonDBSystem.Db.DatabaseHelper.SqLite
{
}
