namespace ZALNERO.DPOAE.DPTestLogic.Settings
{
}
