namespace ZALNERO.DPOAE.Data.DPTestData.DBData
{
}
