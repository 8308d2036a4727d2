namespace ImpCommon.Values
{
}
