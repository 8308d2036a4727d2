namespace SoltaRia.DependenciesCloned.Std
{
}
