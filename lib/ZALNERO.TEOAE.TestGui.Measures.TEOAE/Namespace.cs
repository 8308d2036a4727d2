namespace ZALNERO.TEOAE.TestGui.Measures.TEOAE
{
}
