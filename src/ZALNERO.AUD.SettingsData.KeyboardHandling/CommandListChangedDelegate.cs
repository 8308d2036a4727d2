/*
 * Declares two parameterless change notifications and one that carries the affected iterator id.
 */
namespace ZALNERO.AUD.SettingsData.KeyboardHandling
{
    public delegate void CommandListChangedDelegate();

    public delegate void SettingsChangedDelegate();

    public delegate void IteratorChagnedDelegate(ZALNERO.AUD.AUDCommon.Enums.CommandIds iterator);
}
