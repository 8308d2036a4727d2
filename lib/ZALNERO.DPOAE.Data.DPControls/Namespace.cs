namespace ZALNERO.DPOAE.Data.DPControls
{
}
