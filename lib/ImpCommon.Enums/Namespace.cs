namespace ImpCommon.Enums
{
}
