namespace ZALNERO.Common.TEOAE
{
}
