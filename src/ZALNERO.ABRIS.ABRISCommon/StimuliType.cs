/*
 * Stimulus type codes, where the mixed-case and prefixed members are aliases of the upper-case
 * values.
 */
using ZALNERO.Common.Data;

namespace ZALNERO.ABRIS.ABRISCommon
{
    public enum StimuliType
    {
        CLICK = 9,
        Click = CLICK, Chirp = CHIRP, HILOChirp = HILOCHIRP, NarrowBand = NBCHIRP, StimuliTypeClick = CLICK,
        StimuliTypeNone = 0, StimuliTypeTone = 7,
        CHIRP = 2,
        HILOCHIRP = 3,
        NBCHIRP = 4
    }
}
