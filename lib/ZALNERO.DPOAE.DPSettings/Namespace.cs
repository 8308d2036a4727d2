namespace ZALNERO.DPOAE.DPSettings
{
}
