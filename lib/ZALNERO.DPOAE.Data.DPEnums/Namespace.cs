namespace ZALNERO.DPOAE.Data.DPEnums
{
}
