namespace ImpCommon.Interfaces
{
}
