namespace IA.Suite.SuiteControl
{
}
