namespace ZALNERO.DPOAE.DPTestLogic.LogFile
{
}
