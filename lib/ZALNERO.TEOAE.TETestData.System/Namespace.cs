namespace ZALNERO.TEOAE.TETestData.System
{
}
