namespace ZALNERO.Common.DisplayWizard.XmlUtils
{
}
