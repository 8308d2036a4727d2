namespace ZALNERO.Common.Finsih
{
}
