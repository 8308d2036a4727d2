namespace ZALNERO.Common.LicenseInterface
{
}
