namespace DataConverterSeldavex
{
}
