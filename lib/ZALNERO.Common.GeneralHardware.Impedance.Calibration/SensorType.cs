namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The pressure sensors.
    /// </summary>
    public enum SensorType
    {
        /// <summary>All Sensors.</summary>
        AllSensors,

        /// <summary>None.</summary>
        None,

        /// <summary>Probe.</summary>
        Probe,

        /// <summary>Shoulder Box Left.</summary>
        ShoulderBoxLeft,

        /// <summary>Shoulder Box Right.</summary>
        ShoulderBoxRight
    }
}
