namespace ZALNERO.Common.GeneralHardware.EasyProt
{
}
