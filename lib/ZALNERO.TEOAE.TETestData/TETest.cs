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
    /// One test of a TE session: its settings and what it measured in each ear, with the
    /// pass/refer rule its screening result rests on.
    /// </summary>
    public class TETest
    {
        private const int DefaultSamplingRate = 22050;

        private const int DefaultFftSize = 512;

        private TEEarResult left;

        private TEEarResult right;

        public TETest(TestSettings settings)
        {
            Settings = settings;
            left = new TEEarResult();
            right = new TEEarResult();
        }

        public TestSettings Settings { get; set; }

        public string Name
        {
            get { return Settings.Name; }
        }

        /// <summary>
        /// Whether the test was run on past its stop criteria.
        /// </summary>
        public bool ExtendedRun { get; set; }

        /// <summary>
        /// Whether the test was stopped by the user.
        /// </summary>
        public bool ManualStop { get; set; }

        public RunningData LeftRunningData
        {
            get { return left.RunningData; }
        }

        public RunningData RightRunningData
        {
            get { return right.RunningData; }
        }

        public List<XYPoint> LeftBufferA
        {
            get { return left.BufferA; }
        }

        public List<XYPoint> LeftBufferB
        {
            get { return left.BufferB; }
        }

        public List<XYPoint> RightBufferA
        {
            get { return right.BufferA; }
        }

        public List<XYPoint> RightBufferB
        {
            get { return right.BufferB; }
        }

        public List<XYPoint> LeftSpikeData
        {
            get { return left.SpikeData; }
        }

        public List<XYPoint> RightSpikeData
        {
            get { return right.SpikeData; }
        }

        public List<XYPoint> LeftProbeData
        {
            get { return left.ProbeData; }
        }

        public List<XYPoint> RightProbeData
        {
            get { return right.ProbeData; }
        }

        public List<XYPoint> LeftOaeData
        {
            get { return left.OaeData; }
        }

        public List<XYPoint> RightOaeData
        {
            get { return right.OaeData; }
        }

        public List<XYPoint> LeftNoiseData
        {
            get { return left.NoiseData; }
        }

        public List<XYPoint> RightNoiseData
        {
            get { return right.NoiseData; }
        }

        public double LeftProbeCheckCorrelation
        {
            get { return left.ProbeCheckCorrelation; }
        }

        public double RightProbeCheckCorrelation
        {
            get { return right.ProbeCheckCorrelation; }
        }

        /// <summary>
        /// The bulk data format of the last buffers, either ear.
        /// </summary>
        public int BulkVersion
        {
            get { return Math.Max(left.BulkVersion, right.BulkVersion); }
        }

        /// <summary>
        /// A deep copy, for drawing while the test goes on measuring.
        /// </summary>
        public TETest Copy
        {
            get
            {
                var copy = (TETest)MemberwiseClone();
                copy.Settings = Settings.Copy;
                copy.left = left.Copy;
                copy.right = right.Copy;
                return copy;
            }
        }

        /// <summary>
        /// The results of one ear; null for any other side.
        /// </summary>
        public TEEarResult GetEar(EarSide side)
        {
            switch (side)
            {
                case EarSide.Left:
                    return left;
                case EarSide.Right:
                    return right;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Whether the ear has a response; for both ears, whether either has.
        /// </summary>
        public bool HasData(EarSide side)
        {
            if (side == EarSide.Both)
            {
                return left.HasResponse || right.HasResponse;
            }

            TEEarResult ear = GetEar(side);
            return ear != null && ear.HasResponse;
        }

        /// <summary>
        /// Whether the ear has a response or, when asked, only a probe check.
        /// </summary>
        public bool HasData(EarSide side, bool includeProbeCheck)
        {
            if (HasData(side))
            {
                return true;
            }

            if (!includeProbeCheck)
            {
                return false;
            }

            return side == EarSide.Both ? left.HasProbeData || right.HasProbeData : GetEar(side)?.HasProbeData ?? false;
        }

        /// <summary>
        /// Drops what the ear (or both ears) measured.
        /// </summary>
        public void Clear(EarSide side)
        {
            if (side != EarSide.Right)
            {
                left = new TEEarResult { ForcedStart = left.ForcedStart };
            }

            if (side != EarSide.Left)
            {
                right = new TEEarResult { ForcedStart = right.ForcedStart };
            }

            ExtendedRun = false;
            ManualStop = false;
        }

        public void SetForcedStart(EarSide side, bool value)
        {
            if (side != EarSide.Right)
            {
                left.ForcedStart = value;
            }

            if (side != EarSide.Left)
            {
                right.ForcedStart = value;
            }
        }

        /// <summary>
        /// The forced start of an ear; for both ears, whether both start forced.
        /// </summary>
        public bool GetForcedStart(EarSide side)
        {
            TEEarResult ear = GetEar(side);
            return ear != null ? ear.ForcedStart : left.ForcedStart && right.ForcedStart;
        }

        /// <summary>
        /// Whether the other test measured the same bands with the same click, so the two can be
        /// drawn over each other, and has a response.
        /// </summary>
        public bool IsOverlayable(TETest other)
        {
            return other != null && other.HasData(EarSide.Both) && Settings.HasSameBands(other.Settings);
        }

        /// <summary>
        /// Takes the counts the instrument sends while the test runs.
        /// </summary>
        public void SetRunningData(EarSide side, RunningData data)
        {
            TEEarResult ear = GetEar(side);
            if (ear != null)
            {
                ear.RunningData = TEEarResult.CopyRunningData(data);
                ear.AcceptedSweeps = ear.RunningData.accepted;
                ear.RejectedSweeps = ear.RunningData.rejected;
            }
        }

        /// <summary>
        /// Takes the buffers and spectra the instrument sends: the A and B buffers and the stimulus
        /// waveform over ms from the click, the probe check, TE and noise spectra over Hz (the
        /// instrument's FFT bins up to half its sampling rate).
        /// </summary>
        public void SetBulkData(EarSide side, BulkData data)
        {
            TEEarResult ear = GetEar(side);
            if (ear == null)
            {
                return;
            }

            double samplingRate = data.samplingRate > 0 ? data.samplingRate : DefaultSamplingRate;
            double bufferRate = data.abBufSampRate > 0 ? data.abBufSampRate : samplingRate;
            ear.BulkVersion = data.version;

            ear.BufferA.Clear();
            ear.BufferB.Clear();
            int bufferCount = Math.Min(Length(data.aBuffer), Length(data.bBuffer));
            for (int i = 0; i < bufferCount; i++)
            {
                double ms = (data.T0ABbufStart + i) * 1000.0 / bufferRate;
                ear.BufferA.Add(new XYPoint(ms, data.aBuffer[i]));
                ear.BufferB.Add(new XYPoint(ms, data.bBuffer[i]));
            }

            ear.SpikeData.Clear();
            for (int i = 0; i < Length(data.spikeTime); i++)
            {
                ear.SpikeData.Add(new XYPoint(i * 1000.0 / samplingRate, data.spikeTime[i]));
            }

            FillSpectrum(ear.ProbeData, data.movingSpike, samplingRate, data.fFTsizeSpike);
            FillSpectrum(ear.OaeData, data.oaeList, samplingRate, data.fFTsizeSignalNoise);
            FillSpectrum(ear.NoiseData, data.noiseList, samplingRate, data.fFTsizeSignalNoise);
        }

        /// <summary>
        /// Takes the levels of a band the instrument sends; band numbers count the test's bands from 1.
        /// </summary>
        public void SetBandData(EarSide side, BandData data)
        {
            TEEarResult ear = GetEar(side);
            int index = data.band - 1;
            if (ear == null || index < 0 || index >= Settings.TestLineData.Count)
            {
                return;
            }

            TestLineSetting line = Settings.TestLineData[index];
            ear.Bands.RemoveAll(band => band.Index == index);
            ear.Bands.Add(new TEBandResult
            {
                Index = index,
                StartFrequency = line.StartFrequency,
                EndFrequency = line.EndFrequency,
                Signal = data.signal,
                Noise = data.noise
            });
            ear.Bands.Sort((a, b) => a.Index.CompareTo(b.Index));
        }

        /// <summary>
        /// Takes the end result the instrument sends; the ear's results are final from then on.
        /// </summary>
        public void SetEndData(EarSide side, EndTestData data)
        {
            TEEarResult ear = GetEar(side);
            if (ear == null)
            {
                return;
            }

            ear.Ended = true;
            ear.TotalOAE = data.totalOAEResponse;
            ear.Reproducibility = data.reproducability;
            ear.AcceptedSweeps = Math.Max((int)data.acceptedSweeps, ear.AcceptedSweeps);
            ear.RejectedSweeps = Math.Max((int)data.rejectedSweeps, ear.RejectedSweeps);
            ear.StimulusLevel = data.stimAvgLevel;
            ear.StimulusStability = data.stimStability;
            ear.ProbeCheckCorrelation = data.stimFFTCorr;
            ear.RunningData.accepted = (short)ear.AcceptedSweeps;
            ear.RunningData.rejected = (short)ear.RejectedSweeps;
            ear.RunningData.totalOAEResponse = ear.TotalOAE;
        }

        /// <summary>
        /// The level of a band in the ear; null before the instrument sent it.
        /// </summary>
        public TEBandResult GetBand(EarSide side, int index)
        {
            return GetEar(side)?.Bands.FirstOrDefault(band => band.Index == index);
        }

        /// <summary>
        /// The levels of the ear in a band: those the instrument sent for a band of the test, else
        /// the power means (dB SPL) of the TE and noise spectra over the band's exact edges; null
        /// when there is neither.
        /// </summary>
        public TEBandResult GetBandLevels(EarSide side, TestLineSetting line)
        {
            TEEarResult ear = GetEar(side);
            if (ear == null || line == null)
            {
                return null;
            }

            int index = Settings.TestLineData.FindIndex(item => item.HasSameBand(line));
            TEBandResult measured = index >= 0 ? GetBand(side, index) : null;
            if (measured != null)
            {
                return measured;
            }

            double signal = PowerMean(ear.OaeData, line.ExactStartFrequency, line.ExactEndFrequency);
            double noise = PowerMean(ear.NoiseData, line.ExactStartFrequency, line.ExactEndFrequency);
            if (double.IsNaN(signal) || double.IsNaN(noise))
            {
                return null;
            }

            return new TEBandResult
            {
                Index = index,
                StartFrequency = line.StartFrequency,
                EndFrequency = line.EndFrequency,
                Signal = signal,
                Noise = noise
            };
        }

        /// <summary>
        /// The power mean in dB of the spectrum points from the start frequency up to (not
        /// including) the end frequency; NaN without points there.
        /// </summary>
        public static double PowerMean(IEnumerable<XYPoint> spectrum, double startFrequency, double endFrequency)
        {
            double sum = 0;
            int count = 0;
            foreach (XYPoint point in spectrum)
            {
                if (point.X >= startFrequency && point.X < endFrequency && !double.IsNaN(point.Y))
                {
                    sum += Math.Pow(10.0, point.Y / 10.0);
                    count++;
                }
            }

            return count == 0 ? double.NaN : 10.0 * Math.Log10(sum / count);
        }

        /// <summary>
        /// Whether a band of the ear passes: its SNR (as shown, see TEBandResult.SNR) reaches the
        /// band's minimum SNR and its TE level the test's minimum TE level (levels as GetBandLevels
        /// gives them).
        /// </summary>
        public bool IsBandPassed(EarSide side, int index)
        {
            if (index < 0 || index >= Settings.TestLineData.Count)
            {
                return false;
            }

            TEBandResult band = GetBandLevels(side, Settings.TestLineData[index]);
            return band != null && band.SNR >= Settings.TestLineData[index].MinSNR && band.Signal >= Settings.MinOAE;
        }

        /// <summary>
        /// The screening result of the ear once its test has ended, for a test with pass/refer.
        /// The ear passes when at least the test's number of bands pass, every mandatory band
        /// passes, and the total TE response, the reproducibility and the accepted sweeps reach
        /// the test's minimums (each where it is set); else it is referred.
        /// </summary>
        public ScreenerStatus GetScreenerResult(EarSide side)
        {
            TEEarResult ear = GetEar(side);
            if (ear == null || !Settings.PassReferEnable || !ear.Ended || !ear.HasResponse)
            {
                return ScreenerStatus.NotAvailable;
            }

            int passed = 0;
            for (int i = 0; i < Settings.TestLineData.Count; i++)
            {
                if (IsBandPassed(side, i))
                {
                    passed++;
                }
                else if (Settings.TestLineData[i].Mandatory)
                {
                    return ScreenerStatus.Refer;
                }
            }

            if (passed < Settings.MinNumberBandsToPass)
            {
                return ScreenerStatus.Refer;
            }

            if (Settings.MinTotalOAE != TEConstants.OFF && !(ear.TotalOAE >= Settings.MinTotalOAE))
            {
                return ScreenerStatus.Refer;
            }

            if (Settings.WaveReproducability > 0 && ear.Reproducibility < Settings.WaveReproducability)
            {
                return ScreenerStatus.Refer;
            }

            if (ear.AcceptedSweeps < Settings.MinSweepCount)
            {
                return ScreenerStatus.Refer;
            }

            return ScreenerStatus.Pass;
        }

        /// <summary>
        /// Writes the results as the instrument's stored TE tests hold them (the layout the Noah
        /// converters read): a Data element with a RecordedData per ear measured, whose Measured
        /// element names the ear, with the ear's screening result and each band's pass.
        /// </summary>
        public void SaveResultToXML(XmlElement parent)
        {
            XmlElement data = parent.AddElement("Data");
            data.WriteValue("@ExtendedRun", ExtendedRun);
            data.WriteValue("@ManualStop", ManualStop);
            foreach (EarSide side in new[] { EarSide.Left, EarSide.Right })
            {
                if (HasData(side, true))
                {
                    GetEar(side).SaveToXML(data.AddElement("RecordedData"), side, GetScreenerResult(side), index => IsBandPassed(side, index));
                }
            }
        }

        /// <summary>
        /// Reads the results of a Data element, as SaveResultToXML or the instrument's stored tests
        /// write it; an ear without a Measured element naming it has measured nothing.
        /// </summary>
        public void LoadResultFromXML(XmlElement data)
        {
            ExtendedRun = data.ReadValue("@ExtendedRun", false);
            ManualStop = data.ReadValue("@ManualStop", false);
            left = new TEEarResult();
            right = new TEEarResult();
            foreach (XmlElement measured in data.SelectElements("RecordedData/Measured"))
            {
                EarSide side;
                if (Enum.TryParse(measured.ReadValue("EarSide", string.Empty).Trim(), true, out side) && (side == EarSide.Left || side == EarSide.Right))
                {
                    TEEarResult ear = TEEarResult.LoadFromXML(measured);
                    if (side == EarSide.Left)
                    {
                        left = ear;
                    }
                    else
                    {
                        right = ear;
                    }
                }
            }
        }

        private static int Length(double[] values)
        {
            return values == null ? 0 : values.Length;
        }

        private static void FillSpectrum(List<XYPoint> target, double[] values, double samplingRate, int fftSize)
        {
            target.Clear();
            double binWidth = samplingRate / (fftSize > 0 ? fftSize : DefaultFftSize);
            for (int i = 0; i < Length(values); i++)
            {
                target.Add(new XYPoint(i * binWidth, values[i]));
            }
        }
    }
}
