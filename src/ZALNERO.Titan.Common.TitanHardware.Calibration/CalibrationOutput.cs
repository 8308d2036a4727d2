using System.Numerics;

namespace ZALNERO.Titan.Common.TitanHardware.Calibration
{
    /// <summary>
    /// A struct that holds arrays, so a copy shares the same arrays with the original; changing an
    /// element through one copy shows in the other.
    /// </summary>
    public struct CalibrationOutput
    {
        public Complex[] r0;

        /// <summary>
        /// Average Flow Impedance
        /// </summary>
        public Complex[] q0_f;

        public Complex[] zcTube;
        public double[] PhaseVelocity;
        public double[] waveformTube1;
        public double[] waveformTube2;

        public double[] shortTubeSPLsig;
        public double[] shortTubeSPLn;
        public double[] longTubeSPLsig;
        public double[] longTubeSPLn;

        /// <summary>
        /// The _dec fields sit beside r0, q0_f, zcTube and PhaseVelocity under the same names with
        /// a suffix; keep each pair in step when one of them is filled or resized.
        /// </summary>
        public Complex[] r0_dec;
        public Complex[] q0_f_dec;
        public Complex[] zcTube_dec;
        public double[] PhaseVelocity_dec;
        public double FinalLen1;
        public double FinalLen2;
        public double FinalChi;
        public double FinalErrorRMS;

        public double TubeDiameter;

        /// <summary>
        /// Start of the incident or forward travelling wave in the waveform tube waves.
        /// This is 0 based so if it is different thant 0 in the Dual Speaker Tube WAV file then some of the data at the start needs to be thru away.
        /// </summary>
        public int startIncident;

        /// <summary>
        /// End of the incident or forward travelling wave in the waveform tube waves.
        /// This is 0 based so if it is different thant 0 in the Dual Speaker Tube WAV file then some of the data at the start needs to be thru away.
        /// </summary>
        public int endIncident;

        /// <summary>
        /// Defaults to false in a new struct, so a zero-initialised output never reads as a
        /// finished calibration.
        /// </summary>
        public bool CalibrationDone;
    }
}
