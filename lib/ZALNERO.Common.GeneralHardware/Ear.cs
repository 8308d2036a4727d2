namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// The ears a test is done on.
    /// </summary>
    public enum Ear
    {
        /// <summary>Left.</summary>
        Left,

        /// <summary>Otosuite Left.</summary>
        OtosuiteLeft,

        /// <summary>Otosuite Right.</summary>
        OtosuiteRight,

        /// <summary>Right.</summary>
        Right,

        /// <summary>Undecided.</summary>
        Undecided
    }
}
