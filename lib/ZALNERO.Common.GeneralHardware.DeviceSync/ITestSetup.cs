namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The test setup of an instrument.
    /// </summary>
    public interface ITestSetup
    {

        int Id { get; }

        void SetHardwareMeasurements(params IMeasurement[] measurements);
    }
}
