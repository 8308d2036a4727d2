namespace ZALNERO.Common.Logic.Scope.Color
{
}
