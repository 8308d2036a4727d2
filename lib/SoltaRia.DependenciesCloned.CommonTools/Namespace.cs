namespace SoltaRia.DependenciesCloned.CommonTools
{
}
