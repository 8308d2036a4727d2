/*
 * Holds the result of a wideband calibration: incident and reflectance sample arrays with their
 * scale factors, a MaxError value and per-point error curves, the correction impedance split into
 * real and imaginary sequences, and intermediate complex matrices used only for text export. Both
 * ToString overloads write the intermediates and the correction as MATLAB assignments, one per
 * line, and differ only in an optional name prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using ZALNERO.Common.GeneralHardware.Impedance.Calibration;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    public class WBCalibrationResult : IWBCalibrationResult
    {
        public short[] Incident { get; }
        public float IncidentScale { get; }
        public short[] Reflectance { get; }
        public float ReflectanceScale { get; }
        public IEnumerable<double> Z_Corr_Real { get; }
        public IEnumerable<double> Z_Corr_Imag { get; }
        public IEnumerable<IEnumerable<Point2D>> Errors { get; }
        public float MaxError { get; }
        /// <summary>
        /// The private sequences are read only by the ToString overloads.
        /// </summary>
        private IEnumerable<Complex> Z_corr { get; }
        private IEnumerable<IEnumerable<Complex>> Zx { get; }
        private IEnumerable<IEnumerable<Complex>> Zi { get; }
        private IEnumerable<IEnumerable<Complex>> Ri { get; }
        private IEnumerable<IEnumerable<Complex>> Error { get; }

        public WBCalibrationResult(short[] incident, float incidentScale,
                    short[] reflectance, float reflectanceScale, float maxError,
                    IEnumerable<Complex> zCorr, IEnumerable<IEnumerable<Point2D>> errors,
                    IEnumerable<IEnumerable<Complex>> zx,
                    IEnumerable<IEnumerable<Complex>> zi,
                    IEnumerable<IEnumerable<Complex>> ri,
                    IEnumerable<IEnumerable<Complex>> error)
        {
            // Arrays and sequences are stored by reference, so changes the caller later makes to
            // them show through.
            Incident = incident;
            IncidentScale = incidentScale;
            Reflectance = reflectance;
            ReflectanceScale = reflectanceScale;
            Errors = errors;
            MaxError = maxError;
            Zx = zx; Zi = zi; Ri = ri; Error = error;
            Z_corr = zCorr;

            // zCorr is enumerated once into a list, so Z_Corr_Real and Z_Corr_Imag are lazy
            // projections over this fixed snapshot rather than over zCorr; Z_corr itself still
            // refers to the original sequence.
            var zCopy = Z_corr.ToList();
            Z_Corr_Real = zCopy.Select(x => x.Real);
            Z_Corr_Imag = zCopy.Select(x => x.Imaginary);
        }

        public override String ToString()
        {
            // Output order is Zx, Zi, Ri, error, Z_corr, each ending in a newline; the matrix
            // sequences use the row-joined overload.
            return
                Zx.ToString("Zx") + Environment.NewLine +
                Zi.ToString("Zi") + Environment.NewLine +
                Ri.ToString("Ri") + Environment.NewLine +
                Error.ToString("error") + Environment.NewLine +
                Z_corr.ToString("Z_corr") + Environment.NewLine;
        }

        /// <summary>
        /// With prefix "cal" the lines become "cal.Zx = [...];" and so on, in the same order as
        /// ToString().
        /// </summary>
        public string ToString(string prefix)
        {
            return
                Zx.ToString(prefix + ".Zx") + Environment.NewLine +
                Zi.ToString(prefix + ".Zi") + Environment.NewLine +
                Ri.ToString(prefix + ".Ri") + Environment.NewLine +
                Error.ToString(prefix + ".error") + Environment.NewLine +
                Z_corr.ToString(prefix + ".Z_corr") + Environment.NewLine;
        }
    }
}
