namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The puretone test of an instrument.
    /// </summary>
    public interface IPuretoneTest
    {
        int Frequency { get; set; }

        void Start();

        void Stop();

        bool IsRunning();
    }
}
