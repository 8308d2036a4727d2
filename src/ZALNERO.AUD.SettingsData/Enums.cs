/*
 * Declares a save callback that receives the GeneralSettings instance, plus enums for output
 * transducer, instruction mode, setting identifiers, ambient noise standards and intensity
 * reference.
 */
namespace ZALNERO.AUD.SettingsData
{
    public delegate void SettingsSavedDelegate(GeneralSettings generalSettings);

    #region enums

    public enum AMTASOutputTransducer
    {
        HeadPhones,
        InsertPhones
    }

    public enum AMTASInstructions
    {
        None,
        Video,
        Text
    }

    /// <summary>
    /// Members take numbers from 0 in declaration order, so inserting or reordering members changes
    /// the numeric value of every later member.
    /// </summary>
    public enum SettingsDataEnum
    {
        SoundFileFolder,
        SymbolScheme,
        FilterMode,
        AkuWinCompatibility,
        ProtectSettings,
        PCShortCutKeys,
        ShortCut,
        Key,
        Value,
        ReportTemplates,
        LastActiveProtocol,
        HiddenProtocols,
        FactoryProtocolPrintTemplates,
        CustomValue,
        ShowInsertsSymbolsAsPhoneSymbols,
        HiddenIconsAUD,
        MonitorOnSpeaker
    }

    public enum AmbientNoiseStandard
    {
        ANSI,
        ISO,
        OSHA,
        Custom
    }

    public enum WRSIntensityReference
    {
        PTA,
        SRT,
        FIXED
    }


    #endregion
}
