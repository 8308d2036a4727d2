using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// What a test measured in one ear: the running counts, the A and B response buffers (Pa over
    /// ms), the stimulus waveform and the probe check spectrum, the TE and noise spectra (dB SPL
    /// over Hz), the band levels, and the end result.
    /// </summary>
    public class TEEarResult
    {
        public TEEarResult()
        {
            RunningData = new RunningData();
            BufferA = new List<XYPoint>();
            BufferB = new List<XYPoint>();
            SpikeData = new List<XYPoint>();
            ProbeData = new List<XYPoint>();
            OaeData = new List<XYPoint>();
            NoiseData = new List<XYPoint>();
            Bands = new List<TEBandResult>();
            TotalOAE = double.NaN;
        }

        /// <summary>
        /// The last counts of the running test: time, accepted and rejected sweeps, levels.
        /// </summary>
        public RunningData RunningData { get; set; }

        public List<XYPoint> BufferA { get; private set; }

        public List<XYPoint> BufferB { get; private set; }

        public List<XYPoint> SpikeData { get; private set; }

        public List<XYPoint> ProbeData { get; private set; }

        public List<XYPoint> OaeData { get; private set; }

        public List<XYPoint> NoiseData { get; private set; }

        /// <summary>
        /// The band levels, by band.
        /// </summary>
        public List<TEBandResult> Bands { get; private set; }

        /// <summary>
        /// How well (%) the stimulus spectrum in the ear matched the one of the probe check.
        /// </summary>
        public double ProbeCheckCorrelation { get; set; }

        /// <summary>
        /// Whether the test of this ear has ended, so its results are final.
        /// </summary>
        public bool Ended { get; set; }

        /// <summary>
        /// The total TE response (dB SPL); NaN when the instrument found none.
        /// </summary>
        public double TotalOAE { get; set; }

        /// <summary>
        /// The reproducibility (%) of the A and B buffers.
        /// </summary>
        public int Reproducibility { get; set; }

        public int AcceptedSweeps { get; set; }

        public int RejectedSweeps { get; set; }

        /// <summary>
        /// The mean stimulus level (dB peSPL) of the test.
        /// </summary>
        public int StimulusLevel { get; set; }

        /// <summary>
        /// The stability (%) of the stimulus during the test.
        /// </summary>
        public int StimulusStability { get; set; }

        public bool ForcedStart { get; set; }

        /// <summary>
        /// The bulk data format the buffers came in.
        /// </summary>
        public int BulkVersion { get; set; }

        /// <summary>
        /// Whether a response was measured: buffers, spectra, bands or accepted sweeps.
        /// </summary>
        public bool HasResponse
        {
            get { return BufferA.Count > 0 || OaeData.Count > 0 || Bands.Count > 0 || RunningData.accepted > 0; }
        }

        /// <summary>
        /// Whether a probe check was measured.
        /// </summary>
        public bool HasProbeData
        {
            get { return ProbeData.Count > 0 || SpikeData.Count > 0; }
        }

        public TEEarResult Copy
        {
            get
            {
                var copy = (TEEarResult)MemberwiseClone();
                copy.RunningData = CopyRunningData(RunningData);
                copy.BufferA = new List<XYPoint>(BufferA);
                copy.BufferB = new List<XYPoint>(BufferB);
                copy.SpikeData = new List<XYPoint>(SpikeData);
                copy.ProbeData = new List<XYPoint>(ProbeData);
                copy.OaeData = new List<XYPoint>(OaeData);
                copy.NoiseData = new List<XYPoint>(NoiseData);
                copy.Bands = Bands.Select(band => band.Copy).ToList();
                return copy;
            }
        }

        /// <summary>
        /// A copy of running data the instrument sends, which it goes on to overwrite.
        /// </summary>
        public static RunningData CopyRunningData(RunningData data)
        {
            if (data == null)
            {
                return new RunningData();
            }

            return new RunningData
            {
                time = data.time,
                stimLevel = data.stimLevel,
                noiselevel = data.noiselevel,
                accepted = data.accepted,
                rejected = data.rejected,
                okSweepPCT = data.okSweepPCT,
                stabilityPCT = data.stabilityPCT,
                stabilityStart = data.stabilityStart,
                waverepro = data.waverepro,
                fmp = data.fmp,
                peakPressure = data.peakPressure,
                ABMean = data.ABMean,
                ABDiff = data.ABDiff,
                totalOAEResponse = data.totalOAEResponse,
                overload = data.overload
            };
        }

        /// <summary>
        /// Writes the results as an element of the parent.
        /// </summary>
        public void SaveToXML(XmlElement parent, string name)
        {
            XmlElement ear = parent.AddElement(name);
            ear.WriteValue("@Ended", Ended);
            ear.WriteValue("@TotalOAE", TotalOAE);
            ear.WriteValue("@Reproducibility", Reproducibility);
            ear.WriteValue("@AcceptedSweeps", AcceptedSweeps);
            ear.WriteValue("@RejectedSweeps", RejectedSweeps);
            ear.WriteValue("@StimulusLevel", StimulusLevel);
            ear.WriteValue("@StimulusStability", StimulusStability);
            ear.WriteValue("@ProbeCheckCorrelation", ProbeCheckCorrelation);
            ear.WriteValue("@ForcedStart", ForcedStart);
            ear.WriteValue("@BulkVersion", BulkVersion);
            ear.WriteValue("@Time", RunningData.time);
            ear.WriteValue("@NoiseLevel", (int)RunningData.noiselevel);
            ear.WriteValue("@StimLevel", RunningData.stimLevel);
            ear.WriteValue("BufferA", ToText(BufferA));
            ear.WriteValue("BufferB", ToText(BufferB));
            ear.WriteValue("Spike", ToText(SpikeData));
            ear.WriteValue("Probe", ToText(ProbeData));
            ear.WriteValue("Oae", ToText(OaeData));
            ear.WriteValue("Noise", ToText(NoiseData));
            XmlElement bands = ear.AddElement("Bands");
            foreach (TEBandResult band in Bands)
            {
                XmlElement element = bands.AddElement("Band");
                element.WriteValue("@Index", band.Index);
                element.WriteValue("@Start", band.StartFrequency);
                element.WriteValue("@End", band.EndFrequency);
                element.WriteValue("@Signal", band.Signal);
                element.WriteValue("@Noise", band.Noise);
            }
        }

        /// <summary>
        /// Reads results written by SaveToXML.
        /// </summary>
        public static TEEarResult LoadFromXML(XmlElement ear)
        {
            var result = new TEEarResult();
            if (ear == null)
            {
                return result;
            }

            result.Ended = ear.ReadValue("@Ended", false);
            result.TotalOAE = ear.ReadValue("@TotalOAE", double.NaN);
            result.Reproducibility = ear.ReadValue("@Reproducibility", 0);
            result.AcceptedSweeps = ear.ReadValue("@AcceptedSweeps", 0);
            result.RejectedSweeps = ear.ReadValue("@RejectedSweeps", 0);
            result.StimulusLevel = ear.ReadValue("@StimulusLevel", 0);
            result.StimulusStability = ear.ReadValue("@StimulusStability", 0);
            result.ProbeCheckCorrelation = ear.ReadValue("@ProbeCheckCorrelation", 0.0);
            result.ForcedStart = ear.ReadValue("@ForcedStart", false);
            result.BulkVersion = ear.ReadValue("@BulkVersion", 0);
            result.RunningData.time = ear.ReadValue("@Time", 0.0);
            result.RunningData.noiselevel = (short)ear.ReadValue("@NoiseLevel", 0);
            result.RunningData.stimLevel = ear.ReadValue("@StimLevel", 0.0);
            result.RunningData.accepted = (short)result.AcceptedSweeps;
            result.RunningData.rejected = (short)result.RejectedSweeps;
            result.RunningData.totalOAEResponse = result.TotalOAE;
            result.BufferA.AddRange(FromText(ear.ReadValue("BufferA", string.Empty)));
            result.BufferB.AddRange(FromText(ear.ReadValue("BufferB", string.Empty)));
            result.SpikeData.AddRange(FromText(ear.ReadValue("Spike", string.Empty)));
            result.ProbeData.AddRange(FromText(ear.ReadValue("Probe", string.Empty)));
            result.OaeData.AddRange(FromText(ear.ReadValue("Oae", string.Empty)));
            result.NoiseData.AddRange(FromText(ear.ReadValue("Noise", string.Empty)));
            foreach (XmlElement element in ear.SelectElements("Bands/Band"))
            {
                result.Bands.Add(new TEBandResult
                {
                    Index = element.ReadValue("@Index", 0),
                    StartFrequency = element.ReadValue("@Start", 0),
                    EndFrequency = element.ReadValue("@End", 0),
                    Signal = element.ReadValue("@Signal", double.NaN),
                    Noise = element.ReadValue("@Noise", double.NaN)
                });
            }

            return result;
        }

        private static string ToText(List<XYPoint> points)
        {
            var text = new StringBuilder();
            foreach (XYPoint point in points)
            {
                if (text.Length > 0)
                {
                    text.Append(' ');
                }

                text.Append(point.X.ToString("R", CultureInfo.InvariantCulture)).Append(';').Append(point.Y.ToString("R", CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        private static IEnumerable<XYPoint> FromText(string text)
        {
            foreach (string pair in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] values = pair.Split(';');
                double x;
                double y;
                if (values.Length == 2 && double.TryParse(values[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                    && double.TryParse(values[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                {
                    yield return new XYPoint(x, y);
                }
            }
        }
    }
}
