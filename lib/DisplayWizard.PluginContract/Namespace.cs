namespace DisplayWizard.PluginContract
{
}
