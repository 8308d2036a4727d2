namespace ImpCommon.Tools
{
}
