namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The microphone test of an instrument.
    /// </summary>
    public interface IMicrophoneTest
    {
        void Start();

        void Stop();

        bool IsRunning();
    }
}
