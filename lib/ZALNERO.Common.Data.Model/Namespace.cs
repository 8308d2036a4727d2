namespace ZALNERO.Common.Data.Model
{
}
