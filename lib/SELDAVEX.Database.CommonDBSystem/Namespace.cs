namespace SELDAVEX.Database.CommonDBSystem
{
}
