using ZALNERO.Common.Data;

namespace ZALNERO.ABRIS.ABRISCommon
{
    /// <summary>
    /// These numbers match the SignalType values, so CLICK is 9.
    /// </summary>
    public enum StimuliType
    {
        CLICK = 9, Chirp = CHIRP,
        HILOCHIRP = 3,
        NBCHIRP = 4,
        Click = CLICK,
        CHIRP = 2, HILOChirp = HILOCHIRP, NarrowBand = NBCHIRP, StimuliTypeClick = CLICK,
        StimuliTypeNone = 0, StimuliTypeTone = 7
    }
}
