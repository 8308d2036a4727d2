namespace ZALNERO.Common.GeneralHardware.XmlUtils
{
}
