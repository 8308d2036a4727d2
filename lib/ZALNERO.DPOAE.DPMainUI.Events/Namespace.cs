namespace ZALNERO.DPOAE.DPMainUI.Events
{
}
