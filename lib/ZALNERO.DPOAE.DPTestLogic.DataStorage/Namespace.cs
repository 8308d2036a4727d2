namespace ZALNERO.DPOAE.DPTestLogic.DataStorage
{
}
