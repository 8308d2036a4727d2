namespace ZALNERO.Common.Types
{
}
