namespace SoltaRia.Support
{
}
