namespace IA.CommonDbCompatibility
{
}
