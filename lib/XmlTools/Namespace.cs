namespace XmlTools
{
}
