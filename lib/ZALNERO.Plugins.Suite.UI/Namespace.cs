namespace ZALNERO.Plugins.Suite.UI
{
}
