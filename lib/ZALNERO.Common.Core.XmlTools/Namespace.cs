namespace ZALNERO.Common.Core.XmlTools
{
}
