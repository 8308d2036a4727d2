namespace ZALNERO.DPOAE.Data.DPSettings.Language
{
}
