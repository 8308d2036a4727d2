namespace ZALNERO.Common.Logic
{
}
