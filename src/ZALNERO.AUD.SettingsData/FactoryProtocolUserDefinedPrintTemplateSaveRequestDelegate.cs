/*
 * Declares a delegate type that takes no arguments and returns nothing.
 */
namespace ZALNERO.AUD.SettingsData
{
    public delegate void FactoryProtocolUserDefinedPrintTemplateSaveRequestDelegate();
}
