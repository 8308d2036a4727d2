namespace ZALNERO.DPOAE.UI.Ui
{
}
