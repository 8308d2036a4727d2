namespace ZALNERO.Common.Tools
{
}
