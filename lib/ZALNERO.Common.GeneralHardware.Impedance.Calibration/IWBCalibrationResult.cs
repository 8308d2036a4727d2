using System;
using System.Numerics;

namespace ZALNERO.Common.GeneralHardware.Impedance.Calibration
{
    /// <summary>
    /// The w b calibration result of an instrument.
    /// </summary>
    public interface IWBCalibrationResult
    {
        short[] Incident { get; }

        float IncidentScale { get; }

        short[] Reflectance { get; }

        float ReflectanceScale { get; }

        float MaxError { get; }

        String ToString();

        /// <summary>Same text as ToString, with names qualified by a prefix (for example "cal.Zx").</summary>
        string ToString(string prefix);
    }
}
