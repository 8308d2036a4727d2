namespace ZALNERO.Common.ExtensionMethods
{
}
