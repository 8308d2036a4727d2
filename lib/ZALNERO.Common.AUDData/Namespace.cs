namespace ZALNERO.Common.AUDData
{
}
