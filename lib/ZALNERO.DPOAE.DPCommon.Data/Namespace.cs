namespace ZALNERO.DPOAE.DPCommon.Data
{
}
