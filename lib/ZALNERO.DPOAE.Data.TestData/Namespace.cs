namespace ZALNERO.DPOAE.Data.TestData
{
}
