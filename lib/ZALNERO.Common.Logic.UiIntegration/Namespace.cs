namespace ZALNERO.Common.Logic.UiIntegration
{
}
