namespace NoahDataConverter
{
}
