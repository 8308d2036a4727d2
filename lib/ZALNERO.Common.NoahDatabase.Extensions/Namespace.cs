namespace ZALNERO.Common.NoahDatabase.Extensions
{
}
