using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// What a test measured in one ear: the running counts, the A and B response buffers (Pa over
    /// ms), the stimulus waveform and the probe check spectrum, the TE and noise spectra (dB SPL
    /// over Hz), the band levels, and the end result.
    /// </summary>
    public class TEEarResult
    {
        private const double HertzPerKilohertz = 1000.0;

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
        /// Writes the results as a Measured element of the recorded data, named and laid out as the
        /// instrument's stored TE tests are (spectra over kHz, bands numbered from 1), with what
        /// only the module keeps beside them.
        /// </summary>
        public void SaveToXML(XmlElement recordedData, EarSide side, ScreenerStatus screenerResult, Func<int, bool> isBandPassed)
        {
            XmlElement measured = recordedData.AddElement("Measured");
            measured.WriteValue("EarSide", side);
            measured.WriteValue("TestType", "TEOAE");
            measured.WriteValue("BulkVersion", BulkVersion);
            measured.WriteValue("AcceptedSweeps", AcceptedSweeps);
            measured.WriteValue("RejectedSweeps", RejectedSweeps);
            measured.WriteValue("Time", RunningData.time);
            measured.WriteValue("WaveReproducability", Reproducibility);
            measured.WriteValue("TotalOAEResponse", TotalOAE);
            measured.WriteValue("StimulusLevel", StimulusLevel);
            measured.WriteValue("Stability", StimulusStability);
            measured.WriteValue("ProbeCheckCorrelation", ProbeCheckCorrelation);
            measured.WriteValue(side + "ScreenerResult", screenerResult);
            measured.WriteValue("Ended", Ended);
            measured.WriteValue("ForcedStart", ForcedStart);
            measured.WriteValue("NoiseLevel", (int)RunningData.noiselevel);
            measured.WriteValue("StimLevel", RunningData.stimLevel);
            WritePoints(measured, "SpikeData", SpikeData, 1);
            WritePoints(measured, "ProbeData", ProbeData, HertzPerKilohertz);
            WritePoints(measured, "NoiseData", NoiseData, HertzPerKilohertz);
            WritePoints(measured, "OaeData", OaeData, HertzPerKilohertz);
            WritePoints(measured, "BufferA", BufferA, 1);
            WritePoints(measured, "BufferB", BufferB, 1);
            XmlElement bands = measured.AddElement("BandResults");
            foreach (TEBandResult band in Bands)
            {
                XmlElement element = bands.AddElement("Band");
                element.WriteValue("@Index", band.Index + 1);
                element.WriteValue("@Start", band.StartFrequency);
                element.WriteValue("@End", band.EndFrequency);
                element.WriteValue("@Signal", band.Signal);
                element.WriteValue("@Noise", band.Noise);
                element.WriteValue("@Passed", isBandPassed(band.Index));
            }
        }

        /// <summary>
        /// Reads a Measured element written by SaveToXML or by the instrument; results the
        /// instrument stores have ended.
        /// </summary>
        public static TEEarResult LoadFromXML(XmlElement measured)
        {
            var result = new TEEarResult();
            result.Ended = measured.ReadValue("Ended", true);
            result.TotalOAE = measured.ReadValue("TotalOAEResponse", double.NaN);
            result.Reproducibility = measured.ReadValue("WaveReproducability", 0);
            result.AcceptedSweeps = measured.ReadValue("AcceptedSweeps", 0);
            result.RejectedSweeps = measured.ReadValue("RejectedSweeps", 0);
            result.StimulusLevel = (int)Math.Round(measured.ReadValue("StimulusLevel", 0.0));
            result.StimulusStability = (int)Math.Round(measured.ReadValue("Stability", 0.0));
            result.ProbeCheckCorrelation = measured.ReadValue("ProbeCheckCorrelation", 0.0);
            result.ForcedStart = measured.ReadValue("ForcedStart", false);
            result.BulkVersion = measured.ReadValue("BulkVersion", 0);
            result.RunningData.time = measured.ReadValue("Time", 0.0);
            result.RunningData.noiselevel = (short)measured.ReadValue("NoiseLevel", 0);
            result.RunningData.stimLevel = measured.ReadValue("StimLevel", 0.0);
            result.RunningData.accepted = (short)result.AcceptedSweeps;
            result.RunningData.rejected = (short)result.RejectedSweeps;
            result.RunningData.totalOAEResponse = result.TotalOAE;
            result.SpikeData.AddRange(ReadPoints(measured, "SpikeData", 1));
            result.ProbeData.AddRange(ReadPoints(measured, "ProbeData", HertzPerKilohertz));
            result.NoiseData.AddRange(ReadPoints(measured, "NoiseData", HertzPerKilohertz));
            result.OaeData.AddRange(ReadPoints(measured, "OaeData", HertzPerKilohertz));
            result.BufferA.AddRange(ReadPoints(measured, "BufferA", 1));
            result.BufferB.AddRange(ReadPoints(measured, "BufferB", 1));
            foreach (XmlElement element in measured.SelectElements("BandResults/Band"))
            {
                result.Bands.Add(new TEBandResult
                {
                    Index = element.ReadValue("@Index", 0) - 1,
                    StartFrequency = element.ReadValue("@Start", 0),
                    EndFrequency = element.ReadValue("@End", 0),
                    Signal = element.ReadValue("@Signal", double.NaN),
                    Noise = element.ReadValue("@Noise", double.NaN)
                });
            }

            return result;
        }

        /// <summary>
        /// Writes the points as Point elements with X (divided by the scale) and Y.
        /// </summary>
        private static void WritePoints(XmlElement measured, string name, List<XYPoint> points, double xScale)
        {
            XmlElement element = measured.AddElement(name);
            foreach (XYPoint point in points)
            {
                XmlElement item = element.AddElement("Point");
                item.WriteValue("X", point.X / xScale);
                item.WriteValue("Y", point.Y);
            }
        }

        /// <summary>
        /// The points of a Point list, X multiplied by the scale (rounded to 9 decimals, so that a
        /// frequency written in kHz comes back as the same Hz).
        /// </summary>
        private static IEnumerable<XYPoint> ReadPoints(XmlElement measured, string name, double xScale)
        {
            foreach (XmlElement point in measured.SelectElements(name + "/Point"))
            {
                double x = point.ReadValue("X", double.NaN);
                double y = point.ReadValue("Y", double.NaN);
                if (!double.IsNaN(x))
                {
                    yield return new XYPoint(xScale == 1 ? x : Math.Round(x * xScale, 9), y);
                }
            }
        }
    }
}
