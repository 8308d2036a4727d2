namespace ZALNERO.TEOAE.TETestData.Extensions
{
}
