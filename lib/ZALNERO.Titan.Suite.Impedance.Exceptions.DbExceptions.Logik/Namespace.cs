namespace ZALNERO.Titan.Suite.Impedance.Exceptions.DbExceptions.Logik
{
}
