namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The stimuli of TEOAE tests.
    /// </summary>
    public enum StimulusType
    {
    }
}
