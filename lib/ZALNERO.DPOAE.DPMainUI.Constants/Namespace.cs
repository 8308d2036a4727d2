namespace ZALNERO.DPOAE.DPMainUI.Constants
{
}
