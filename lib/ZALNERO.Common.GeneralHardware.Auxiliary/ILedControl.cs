namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The led control of an instrument.
    /// </summary>
    public interface ILedControl
    {

        void SetSingleColoredDiode(int index, LedState value, int colorCode);

        short Intensity { get; set; }

        void Clear();
    }
}
