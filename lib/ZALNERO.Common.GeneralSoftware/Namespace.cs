namespace ZALNERO.Common.GeneralSoftware
{
}
