namespace ZALNERO.AUD.SettingsData;

using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using System;
using System.Xml;

/// <summary>
/// Ambient noise setup
/// </summary>
public sealed class AmbientNoiseSetup : ICloneable
{
    /// <summary>
    /// Gets the ACLimits.
    /// </summary>
    public AmbientNoiseLimits ACLimits { get; private set; } = null!;

    /// <summary>
    /// Gets the BCLimits.
    /// </summary>
    public AmbientNoiseLimits BCLimits { get; private set; } = null!;

    /// <summary>
    /// Gets the IPLimits.
    /// </summary>
    public AmbientNoiseLimits IPLimits { get; private set; } = null!;

    /// <summary>
    /// Selected noise standard
    /// </summary>
    public AmbientNoiseStandard Standard { get; set; } = AmbientNoiseStandard.Custom;

    /// <summary>
    /// Default constructor
    /// </summary>
    public AmbientNoiseSetup()
    {
        // The constructor gives each conduction type its own instance, so editing one set never
        // changes another.
        ACLimits = new AmbientNoiseLimits();
        BCLimits = new AmbientNoiseLimits();
        IPLimits = new AmbientNoiseLimits();
    }

    /// <summary>
    /// For which conduction type should we disaplay noise?
    /// </summary>
    public ConductionTypes ConductionTypes { get; set; }

    /// <summary>
    /// Are we uring ambient noise?
    /// </summary>
    public bool Active { get; set; }

    /// <summary>
    ///  Return the actual limit for 125 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit125Hz(ConductionTypes conduction)
    {
        // Any conduction type other than bone or insert, air included, falls back to the air
        // limits.
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit125Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit125Hz;
            default:
                return ACLimits.Limit125Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 250 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit250Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit250Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit250Hz;
            default:
                return ACLimits.Limit250Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 500 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit500Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit500Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit500Hz;
            default:
                return ACLimits.Limit500Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 1000 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit1000Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit1000Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit1000Hz;
            default:
                return ACLimits.Limit1000Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 2000 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit2000Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit2000Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit2000Hz;
            default:
                return ACLimits.Limit2000Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 4000 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit4000Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit4000Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit4000Hz;
            default:
                return ACLimits.Limit4000Hz;
        }
    }

    /// <summary>
    ///  Return the actual limit for 8000 Hz
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? Limit8000Hz(ConductionTypes conduction)
    {
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.Limit8000Hz;
            case ConductionTypes.Insert:
                return IPLimits.Limit8000Hz;
            default:
                return ACLimits.Limit8000Hz;
        }
    }

    /// <summary>
    ///  Return the actual total Limit
    /// </summary>
    /// <param name="conduction">The conduction type to use</param>
    /// <returns>The limit</returns>
    public int? LimitTotal(ConductionTypes conduction)
    {
        // The same mapping as the per-frequency getters: bone and insert have their own sets and
        // everything else uses air.
        switch (conduction)
        {
            case ConductionTypes.BoneConduction:
                return BCLimits.LimitTotal;
            case ConductionTypes.Insert:
                return IPLimits.LimitTotal;
            default:
                return ACLimits.LimitTotal;
        }
    }

    /// <summary>
    /// Project loading
    /// </summary>
    /// <param name="parent">The parent XML element containing the saved data</param>
    public void LoadSettings(XmlElement parent)
    {
        // If there is no AmbientNoise element, element is null and the following reads depend on
        // how the helper handles a null element.
        var element = XmlHelper.SelectSingleNode(parent, "AmbientNoise");

        Active = element.ReadValue("Active", false);
        Standard = element.ReadValue("Standard", AmbientNoiseStandard.Custom);

        // The sections are read in the order Phone, Bone, Insert, and a missing section stops the
        // load. Without Phone, neither Bone nor Insert is read even if present, and those limits
        // keep their previous values.
        var phone = XmlHelper.SelectSingleNode(element, "Phone");
        if (phone == null)
        {
            return;
        }

        // The Phone section holds the air-conduction limits; SaveSettings writes them under the
        // same name.
        ACLimits.LoadSettings(phone);
        var bone = XmlHelper.SelectSingleNode(element, "Bone");
        if (bone == null)
        {
            return;
        }

        BCLimits.LoadSettings(bone);
        var insert = XmlHelper.SelectSingleNode(element, "Insert");
        if (insert == null)
        {
            return;
        }

        IPLimits.LoadSettings(insert);
    }

    /// <summary>
    /// Saving project
    /// </summary>
    /// <param name="parent">The parent XML element to use</param>
    public void SaveSettings(XmlElement parent)
    {
        // AutoGetElement reuses an existing element, and each limits object clears its own Limits
        // child, so saving twice does not duplicate entries.
        var element = parent.AutoGetElement("AmbientNoise");
        element.WriteValue("Active", Active);
        element.WriteValue("Standard", Standard);
        // Always writes all three sections so that LoadSettings, which stops at the first missing
        // one, can read them all back.
        var phone = element.AutoGetElement("Phone");
        ACLimits.SaveSettings(phone);
        var bone = element.AutoGetElement("Bone");
        BCLimits.SaveSettings(bone);
        var insert = element.AutoGetElement("Insert");
        IPLimits.SaveSettings(insert);
    }

    /// <summary>
    /// Creates a copy of the setup including its limits
    /// </summary>
    /// <returns>The copy</returns>
    public object Clone()
    {
        // MemberwiseClone copies the references to the limit objects, so each is cloned separately
        // to keep the copy independent.
        var copy = MemberwiseClone() as AmbientNoiseSetup;
        copy.ACLimits = ACLimits.Clone() as AmbientNoiseLimits;
        copy.BCLimits = BCLimits.Clone() as AmbientNoiseLimits;
        copy.IPLimits = IPLimits.Clone() as AmbientNoiseLimits;
        return copy;
    }
}
