namespace ZALNERO.Titan.Suite.Impedance.DbManager.Objects
{
}
