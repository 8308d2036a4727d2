namespace ZALNERO.Common.Logic.Scope
{
}
