namespace ZALNERO.AUD.SettingsData;

using ZALNERO.AUD.AUDCommon.Properties;
using ZALNERO.Common.Logic.Tools;

/// <summary>
/// Extensions for instructions types
/// </summary>
public static class AMTASInstructionsExtensions
{
    /// <summary>
    /// Initializes static members of the <see cref="AMTASInstructionsExtensions"/> class.
    /// </summary>
    static AMTASInstructionsExtensions()
    {
        // Registers the resource manager once, before the first conversion, so that EnumWrapper
        // can look up the text for each AMTASInstructions value.
        EnumWrapper<AMTASInstructions>.SetResourceManager(Resources.ResourceManager);
    }

    /// <summary>
    /// Convert to string
    /// </summary>
    /// <param name="instructionType">The transducer to convert</param>
    /// <returns>The converted string</returns>
    public static string EnumWrapperString(this AMTASInstructions instructionType)
    {
        // A new wrapper is created per call; the text comes from the resources registered in the
        // static constructor.
        return new EnumWrapper<AMTASInstructions>(instructionType).ToString();
    }
}
