namespace ZALNERO.Titan.ETIR
{
}
