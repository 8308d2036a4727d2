namespace ZALNERO.Common.Data.SystemChangeLog
{
}
