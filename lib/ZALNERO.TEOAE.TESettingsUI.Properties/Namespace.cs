namespace ZALNERO.TEOAE.TESettingsUI.Properties
{
}
