namespace ZALNERO.DPOAE.UI.DPProtocolEditing
{
}
