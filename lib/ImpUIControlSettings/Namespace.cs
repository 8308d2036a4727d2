namespace ImpUIControlSettings
{
}
