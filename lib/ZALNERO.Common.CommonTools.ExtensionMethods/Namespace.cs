namespace ZALNERO.Common.CommonTools.ExtensionMethods
{
}
