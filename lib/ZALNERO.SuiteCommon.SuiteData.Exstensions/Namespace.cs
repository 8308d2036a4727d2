namespace ZALNERO.SuiteCommon.SuiteData.Exstensions
{
}
