namespace SoltaRia.DependenciesCloned.AUDData.Interface
{
}
