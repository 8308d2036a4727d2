namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// Makes the measurements and hands out the interfaces of one group of measurements.
    /// </summary>
    public interface IMeasurementFactory
    {
        /// <summary>Gets the group's interface <typeparamref name="T"/>, or default.</summary>
        T GetInterface<T>();

        /// <summary>Creates a new measurement of the interface <typeparamref name="T"/>, or default.</summary>
        T CreateMeasurement<T>();
    }
}
