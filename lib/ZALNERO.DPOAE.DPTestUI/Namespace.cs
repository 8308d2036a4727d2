namespace ZALNERO.DPOAE.DPTestUI
{
}
