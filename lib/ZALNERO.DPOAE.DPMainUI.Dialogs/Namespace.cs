namespace ZALNERO.DPOAE.DPMainUI.Dialogs
{
}
