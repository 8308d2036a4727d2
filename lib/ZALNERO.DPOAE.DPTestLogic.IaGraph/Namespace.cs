namespace ZALNERO.DPOAE.DPTestLogic.IaGraph
{
}
