using System.Collections.Generic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.TEOAE.TECommon
{
    /// <summary>
    /// The probe check of an ear as last measured: the spectrum of the stimulus in the ear canal
    /// (dB over Hz) and the stimulus waveform (Pa over ms).
    /// </summary>
    public class TEProbeData
    {
        public List<XYPoint> spikeFrequency = new List<XYPoint>();

        public List<XYPoint> spikeTime = new List<XYPoint>();
    }
}
