namespace ImpTestLogic
{
}
