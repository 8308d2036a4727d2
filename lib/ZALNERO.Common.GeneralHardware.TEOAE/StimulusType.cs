namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The stimuli of TEOAE tests.
    /// </summary>
    public enum StimulusType
    {
        /// <summary>Chirp Click.</summary>
        ChirpClick,

        /// <summary>Click.</summary>
        Click,

        /// <summary>Non Linear Chirp Click.</summary>
        NonLinearChirpClick,

        /// <summary>Non Linear Click.</summary>
        NonLinearClick
    }
}
