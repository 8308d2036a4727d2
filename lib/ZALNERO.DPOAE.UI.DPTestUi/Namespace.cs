namespace ZALNERO.DPOAE.UI.DPTestUi
{
}
