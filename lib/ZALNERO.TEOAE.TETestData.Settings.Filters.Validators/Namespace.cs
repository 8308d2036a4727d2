namespace ZALNERO.TEOAE.TETestData.Settings.Filters.Validators
{
}
