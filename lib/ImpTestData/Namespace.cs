namespace ImpTestData
{
}
