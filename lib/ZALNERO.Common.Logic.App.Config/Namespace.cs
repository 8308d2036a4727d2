namespace ZALNERO.Common.Logic.App.Config
{
}
