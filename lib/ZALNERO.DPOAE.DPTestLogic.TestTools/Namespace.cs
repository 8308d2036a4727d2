namespace ZALNERO.DPOAE.DPTestLogic.TestTools
{
}
