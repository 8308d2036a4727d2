namespace ZALNERO.DPOAE.DPTestLogic.HelperEnums
{
}
