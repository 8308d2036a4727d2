namespace SoltaRia.DependenciesCloned.AUDData.Aud.DataHelper.Logger
{
}
