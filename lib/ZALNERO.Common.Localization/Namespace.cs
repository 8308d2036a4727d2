namespace ZALNERO.Common.Localization
{
}
