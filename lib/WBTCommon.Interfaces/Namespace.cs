namespace WBTCommon.Interfaces
{
}
