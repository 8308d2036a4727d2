namespace ZALNERO.Titan.Suite.Impedance.ImpLicenseHolder
{
}
