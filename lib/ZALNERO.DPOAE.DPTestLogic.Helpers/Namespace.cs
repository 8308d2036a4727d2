namespace ZALNERO.DPOAE.DPTestLogic.Helpers
{
}
