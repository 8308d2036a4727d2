namespace ZALNERO.Common.ExperimentalSuiteInterface
{
}
