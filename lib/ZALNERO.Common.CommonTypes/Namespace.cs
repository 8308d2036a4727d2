namespace ZALNERO.Common.CommonTypes
{
}
