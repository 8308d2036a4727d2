namespace ZALNERO.SuiteCommon.SuiteDataBaseInterface
{
}
