namespace ZALNERO.TEOAE.TestGui
{
}
