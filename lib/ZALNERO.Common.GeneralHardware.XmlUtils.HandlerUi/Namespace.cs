namespace ZALNERO.Common.GeneralHardware.XmlUtils.HandlerUi
{
}
