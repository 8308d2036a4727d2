namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The test data of an instrument.
    /// </summary>
    public interface ITestData
    {
        int TestId { get; }

        int HardwareMeasurementsCount { get; }

        void SetHardwareMeasurements(params IMeasurement[] measurements);
    }
}
