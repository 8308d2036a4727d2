namespace ZALNERO.Common.GeneralHardware.Impedance
{
    /// <summary>
    /// How sensitive the automatic reflex detection is.
    /// </summary>
    public enum AutoReflexSensitivity
    {
        /// <summary>Highly Sensitive.</summary>
        HighlySensitive,

        /// <summary>Medium.</summary>
        Medium,

        /// <summary>VERY SENSITIVE.</summary>
        VERY_SENSITIVE,

        /// <summary>Extreme.</summary>
        extreme,

        /// <summary>Low.</summary>
        low,
        /// <summary>High.</summary>
        high,

        /// <summary>The same as <see cref="Medium"/>.</summary>
        medium = Medium
    }
}
