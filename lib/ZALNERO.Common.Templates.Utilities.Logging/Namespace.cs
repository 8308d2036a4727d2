namespace ZALNERO.Common.Templates.Utilities.Logging
{
}
