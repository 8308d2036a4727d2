namespace ZALNERO.Common.Export.Interfaces
{
}
