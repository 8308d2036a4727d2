namespace ZALNERO.Common.GeneralHardware.ABRIS.Calibration
{
    /// <summary>
    /// The stimulus signals of ABRIS tests.
    /// </summary>
    public enum SignalType
    {
        /// <summary>Click.</summary>
        Click,

        /// <summary>DP clicks.</summary>
        DP_clicks,

        /// <summary>NULL.</summary>
        NULL,

        /// <summary>Reference.</summary>
        Reference,

        /// <summary>Sweep.</summary>
        Sweep,

        /// <summary>Tone.</summary>
        Tone,

        /// <summary>Tone250 To500.</summary>
        Tone250To500,

        /// <summary>Warble.</summary>
        Warble,

        /// <summary>Wideband.</summary>
        Wideband
    }
}
