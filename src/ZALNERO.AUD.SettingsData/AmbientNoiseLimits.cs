namespace ZALNERO.AUD.SettingsData;

using ZALNERO.Common.XmlTools;
using System;
using System.Xml;

/// <summary>
/// Noise limits for one type of limits
/// </summary>
public class AmbientNoiseLimits : ICloneable
{
    /// <summary>
    /// 125 Hz
    /// </summary>
    public int? Limit125Hz { get; set; } = 80;

    /// <summary>
    /// 250 Hz
    /// </summary>
    public int? Limit250Hz { get; set; } = 60;

    /// <summary>
    /// 500 Hz
    /// </summary>
    public int? Limit500Hz { get; set; } = 40;

    /// <summary>
    /// 1000 Hz
    /// </summary>
    public int? Limit1000Hz { get; set; } = 40;

    /// <summary>
    /// 2000 Hz
    /// </summary>
    public int? Limit2000Hz { get; set; } = 47;

    /// <summary>
    /// 4000 Hz
    /// </summary>
    public int? Limit4000Hz { get; set; } = 57;

    /// <summary>
    /// 8000 Hz
    /// </summary>
    public int? Limit8000Hz { get; set; } = 82;

    /// <summary>
    /// Over all noise limit
    /// </summary>
    public int? LimitTotal { get; set; } = 85;

    /// <summary>
    /// Project loading
    /// </summary>
    /// <param name="parent">The parent XML element containing the saved data</param>
    public void LoadSettings(XmlElement parent)
    {
        // A missing Limits element leaves every limit at its current value, so a fresh instance
        // keeps its defaults.
        var limits = XmlHelper.SelectSingleNode(parent, "Limits");
        if (limits == null)
        {
            return;
        }

        // Each missing Limit entry becomes null rather than keeping its default, so a partly
        // written file clears the absent frequencies.
        LimitTotal = ReadValue(limits, 0);
        Limit125Hz = ReadValue(limits, 125);
        Limit250Hz = ReadValue(limits, 250);
        Limit500Hz = ReadValue(limits, 500);
        Limit1000Hz = ReadValue(limits, 1000);
        Limit2000Hz = ReadValue(limits, 2000);
        Limit4000Hz = ReadValue(limits, 4000);
        Limit8000Hz = ReadValue(limits, 8000);
    }

    /// <summary>
    /// Saving project
    /// </summary>
    /// <param name="parent">The parent XML element to use</param>
    public void SaveSettings(XmlElement parent)
    {
        // RemoveAll clears old children and attributes so repeated saves do not append duplicate
        // Limit entries.
        var limits = parent.AutoGetElement("Limits");
        limits.RemoveAll();
        // The total limit is stored under frequency 0; ReadValue looks it up with the same key, so
        // the two must stay in step.
        WriteValue(limits, 0, LimitTotal);
        WriteValue(limits, 125, Limit125Hz);
        WriteValue(limits, 250, Limit250Hz);
        WriteValue(limits, 500, Limit500Hz);
        WriteValue(limits, 1000, Limit1000Hz);
        WriteValue(limits, 2000, Limit2000Hz);
        WriteValue(limits, 4000, Limit4000Hz);
        WriteValue(limits, 8000, Limit8000Hz);
    }

    private static void WriteValue(XmlElement limits, int frequency, int? limit) 
    {
        // Writes one entry shaped as <Limit Frequency="125">80</Limit>; a null limit is written as
        // empty text.
        var limit1 = limits.AddElement("Limit");
        limit1.WriteAttribute("Frequency", frequency);
        limit1.InnerText = limit.WriteValue("");
    }

    private static int? ReadValue(XmlElement limits, int frequency)
    {
        // Matches on the exact Frequency attribute text, for example Limit[@Frequency='125'].
        return limits.ReadValue<int?>(string.Format("Limit[@Frequency='{0}']", frequency), null);
    }

    /// <summary>
    /// Creates a copy of the limits
    /// </summary>
    /// <returns>The copy</returns>
    public object Clone()
    {
        // A shallow copy is enough because every field is a nullable int.
        return MemberwiseClone() as AmbientNoiseLimits;
    }
}
