namespace SoltaRia.DependenciesCloned.AUDData.Common
{
}
