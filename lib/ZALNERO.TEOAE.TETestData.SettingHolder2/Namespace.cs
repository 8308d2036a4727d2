namespace ZALNERO.TEOAE.TETestData.SettingHolder2
{
}
