namespace ZALNERO.DPOAE.Data.DPProtocolEditing
{
}
