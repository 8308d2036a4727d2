using ZALNERO.Common.GeneralHardware.Auxiliary;

namespace ZALNERO.Common.GeneralHardware.TEOAE
{
    /// <summary>
    /// The states of the probe in a TEOAE test.
    /// </summary>
    public enum ProbeStatus
    {
        /// <summary>Cavity Check Calibration Mode.</summary>
        CavityCheckCalibrationMode,

        /// <summary>Cavity Check Closed Cavity.</summary>
        CavityCheckClosedCavity,

        /// <summary>Cavity Check Low Amplitude.</summary>
        CavityCheckLowAmplitude,

        /// <summary>Cavity Check Not Started.</summary>
        CavityCheckNotStarted,

        /// <summary>Probe Not Found.</summary>
        ProbeNotFound,

        /// <summary>Probe Ok.</summary>
        ProbeOk,

        /// <summary>Should Box Not Found.</summary>
        ShouldBoxNotFound,

        /// <summary>Signal Spike Too Low.</summary>
        SignalSpikeTooLow,

        /// <summary>Tone Check.</summary>
        ToneCheck,

        /// <summary>Tone Check Cancel By User.</summary>
        ToneCheckCancelByUser,

        /// <summary>Tone Check High Amplitude.</summary>
        ToneCheckHighAmplitude,

        /// <summary>Tone Check Stability Test Done.</summary>
        ToneCheckStabilityTestDone,

        /// <summary>Tone Check Stability Test Ongoing.</summary>
        ToneCheckStabilityTestOngoing,

        /// <summary>Tone Check Stim Pressure Too High.</summary>
        ToneCheckStimPressureTooHigh,

        /// <summary>Tone Check Stimulus Test Failed.</summary>
        ToneCheckStimulusTestFailed,

        /// <summary>Tone Check Too Much Noise.</summary>
        ToneCheckTooMuchNoise,

        /// <summary>Tone Check Wave Rep Test Done.</summary>
        ToneCheckWaveRepTestDone,

        /// <summary>Probe status disconnected.</summary>
        ProbeStatusDisconnected,

        /// <summary>Probe empty.</summary>
        ProbeEmpty,

        /// <summary>Probe is empty.</summary>
        ProbeIsEmpty,

        /// <summary>Probe disconnect.</summary>
        ProbeDisconnect
    }
}
