namespace ZALNERO.Common.GeneralHardware
{
    /// <summary>
    /// A measurement on an instrument.
    /// </summary>
    public interface IMeasurement
    {
        /// <summary>Gets whether the measurement runs.</summary>
        bool Running { get; }

        /// <summary>Starts the measurement.</summary>
        void Start();

        /// <summary>Stops the measurement.</summary>
        void Stop();

        /// <summary>Raised when the measurement has ended, with its error code (0: none).</summary>
        event EndMeasurementDelegate EndMeasurement;
    }
}
