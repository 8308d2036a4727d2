namespace ZALNERO.DPOAE.UI.DPSettingsUi
{
}
