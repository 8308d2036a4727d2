namespace ZALNERO.DPOAE.DPTestLogic.Logs
{
}
