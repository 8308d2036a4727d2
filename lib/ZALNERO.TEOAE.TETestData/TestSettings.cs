using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.TEOAE.TECommon;

namespace ZALNERO.TEOAE.TETestData
{
    /// <summary>
    /// The settings of one TE test: stimulus, stop criteria, recording window, its frequency bands
    /// with their pass criteria, and how the results are shown.
    /// </summary>
    public class TestSettings
    {
        /// <summary>
        /// Settings of a test; a session protocol's settings are those a stored session was measured
        /// with, which may lie outside what can be set today.
        /// </summary>
        public TestSettings(bool isSessionProtocol)
        {
            IsSessionProtocol = isSessionProtocol;
            Name = string.Empty;
            TestLineData = new List<TestLineSetting>();
            Testtype = TestType.OAE;
            Stimulustype = StimulusType.Click;
            StimulusLevel = 83;
            StimulusTolerance = 3;
            MaxNoiseLevel = 50;
            DurationAsSeconds = true;
            TestDuration = TEConstants.DefaultProtocolTime;
            MinSweepCount = 50;
            MinTotalOAE = TEConstants.OFF;
            MinOAE = -5;
            HiPassCutOff = 750;
            RecordingWindowStart = 4.0;
            RecordingWindowEnd = 12.5;
            WaveReproducabilityStart = 4.0;
            WaveReproducabilityEnd = 12.5;
            EnableStopCriteria = true;
            MinNumberBandsToPass = 3;
            BandInformation = BandInformation.CenterFrequency;
            ViewBothEar = true;
            EchoViewType = EchoViewType.OriginalBar;
            ViewType = ViewType.CombineStimAndTeGraph;
            ShowSnrLabels = true;
            MeasureAtAmbPressure = true;
            BandSelection = BandSelection.OriginalBars;
        }

        public string Name { get; set; }

        public TestType Testtype { get; set; }

        /// <summary>
        /// A test just added to a protocol, not saved yet.
        /// </summary>
        public bool IsNew { get; set; }

        public bool IsSessionProtocol { get; set; }

        /// <summary>
        /// Whether the test starts by itself after the previous one.
        /// </summary>
        public bool AutoRun { get; set; }

        public StimulusType Stimulustype { get; set; }

        /// <summary>
        /// The click level in dB peSPL.
        /// </summary>
        public int StimulusLevel { get; set; }

        /// <summary>
        /// How far (dB) the measured click level may lie from the set one.
        /// </summary>
        public int StimulusTolerance { get; set; }

        /// <summary>
        /// The noise level (dB SPL) above which a sweep is rejected.
        /// </summary>
        public int MaxNoiseLevel { get; set; }

        /// <summary>
        /// Whether sweeps are taken whatever their noise (old sessions only).
        /// </summary>
        public bool NoiseRejectionOff { get; set; }

        /// <summary>
        /// Whether TestDuration counts seconds (else accepted sweeps).
        /// </summary>
        public bool DurationAsSeconds { get; set; }

        /// <summary>
        /// The longest the test runs, in seconds or sweeps; TEConstants.OFF for no limit.
        /// </summary>
        public int TestDuration { get; set; }

        /// <summary>
        /// The fewest accepted sweeps before the test may end with a result.
        /// </summary>
        public int MinSweepCount { get; set; }

        /// <summary>
        /// The total TE response (dB SPL) a pass needs; TEConstants.OFF for none.
        /// </summary>
        public int MinTotalOAE { get; set; }

        /// <summary>
        /// The TE level (dB SPL) a band's response needs to pass.
        /// </summary>
        public int MinOAE { get; set; }

        /// <summary>
        /// The reproducibility (%) of the A and B buffers a pass needs; 0 for none.
        /// </summary>
        public int WaveReproducability { get; set; }

        public double WaveReproducabilityStart { get; set; }

        public double WaveReproducabilityEnd { get; set; }

        /// <summary>
        /// The cut-off (Hz) of the high pass filter on the response.
        /// </summary>
        public int HiPassCutOff { get; set; }

        /// <summary>
        /// The start of the recording window after the click (ms).
        /// </summary>
        public double RecordingWindowStart { get; set; }

        public double RecordingWindowEnd { get; set; }

        /// <summary>
        /// Whether the test ends once the band criteria are met.
        /// </summary>
        public bool EnableStopCriteria { get; set; }

        /// <summary>
        /// Whether the test gives a pass or refer.
        /// </summary>
        public bool PassReferEnable { get; set; }

        /// <summary>
        /// The number of bands that must pass for the ear to pass.
        /// </summary>
        public int MinNumberBandsToPass { get; set; }

        public BandInformation BandInformation { get; set; }

        /// <summary>
        /// The frequency bands, in rising order.
        /// </summary>
        public List<TestLineSetting> TestLineData { get; private set; }

        /// <summary>
        /// Whether the test is measured at ambient pressure (else at the ear's peak pressure).
        /// </summary>
        public bool MeasureAtAmbPressure { get; set; }

        /// <summary>
        /// Whether the test starts without waiting for a good probe fit.
        /// </summary>
        public bool ForcedStart { get; set; }

        /// <summary>
        /// Whether both ears are shown side by side.
        /// </summary>
        public bool ViewBothEar { get; set; }

        public bool ShowSummaryView { get; set; }

        public EchoViewType EchoViewType { get; set; }

        public ViewType ViewType { get; set; }

        public bool ShowSnrLabels { get; set; }

        /// <summary>
        /// Whether the bar view draws octave band lines.
        /// </summary>
        public bool OctavBandView { get; set; }

        /// <summary>
        /// The bands the advanced band view draws.
        /// </summary>
        public BandSelection BandSelection { get; set; }

        /// <summary>
        /// A copy with copies of the bands.
        /// </summary>
        public TestSettings Copy
        {
            get
            {
                var copy = (TestSettings)MemberwiseClone();
                copy.TestLineData = TestLineData.Select(line => line.Copy).ToList();
                return copy;
            }
        }

        /// <summary>
        /// Sets the test up as a new screening test: the centre frequency bands from 1 to 4 kHz,
        /// the 1 kHz band needing 8 dB SNR and the others 6 dB.
        /// </summary>
        public void CreateDefault()
        {
            BandInformation = BandInformation.CenterFrequency;
            TestLineData.Clear();
            AddCenterBand(840, 1189, 1000, 8);
            AddCenterBand(1189, 1682, 1500, 6);
            AddCenterBand(1682, 2379, 2000, 6);
            AddCenterBand(2379, 3365, 3000, 6);
            AddCenterBand(3365, 4759, 4000, 6);
        }

        /// <summary>
        /// Whether the other settings measure the same bands with the same click, so their results
        /// can be compared.
        /// </summary>
        public bool HasSameBands(TestSettings other)
        {
            if (other == null || other.TestLineData.Count != TestLineData.Count || other.Stimulustype != Stimulustype)
            {
                return false;
            }

            for (int i = 0; i < TestLineData.Count; i++)
            {
                if (!TestLineData[i].HasSameBand(other.TestLineData[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes the settings as a Test element of the parent.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            XmlElement test = parent.AddElement("Test");
            test.WriteValue("Name", Name);
            test.WriteValue("TestType", Testtype);
            test.WriteValue("AutoRun", AutoRun);
            test.WriteValue("StimulusType", Stimulustype);
            test.WriteValue("StimulusLevel", StimulusLevel);
            test.WriteValue("StimulusTolerance", StimulusTolerance);
            test.WriteValue("MaxNoiseLevel", MaxNoiseLevel);
            test.WriteValue("NoiseRejectionOff", NoiseRejectionOff);
            test.WriteValue("DurationAsSeconds", DurationAsSeconds);
            test.WriteValue("TestDuration", TestDuration);
            test.WriteValue("MinSweepCount", MinSweepCount);
            test.WriteValue("MinTotalOAE", MinTotalOAE);
            test.WriteValue("MinOAE", MinOAE);
            test.WriteValue("WaveReproducability", WaveReproducability);
            test.WriteValue("WaveReproducabilityStart", WaveReproducabilityStart);
            test.WriteValue("WaveReproducabilityEnd", WaveReproducabilityEnd);
            test.WriteValue("HiPassCutOff", HiPassCutOff);
            test.WriteValue("RecordingWindowStart", RecordingWindowStart);
            test.WriteValue("RecordingWindowEnd", RecordingWindowEnd);
            test.WriteValue("EnableStopCriteria", EnableStopCriteria);
            test.WriteValue("PassReferEnable", PassReferEnable);
            test.WriteValue("MinNumberBandsToPass", MinNumberBandsToPass);
            test.WriteValue("BandInformation", BandInformation);
            test.WriteValue("MeasureAtAmbPressure", MeasureAtAmbPressure);
            test.WriteValue("ForcedStart", ForcedStart);
            test.WriteValue("ViewBothEar", ViewBothEar);
            test.WriteValue("ShowSummaryView", ShowSummaryView);
            test.WriteValue("EchoViewType", EchoViewType);
            test.WriteValue("ViewType", ViewType);
            test.WriteValue("ShowSnrLabels", ShowSnrLabels);
            XmlElement lines = test.AddElement("Lines");
            foreach (TestLineSetting line in TestLineData)
            {
                line.SaveToXML(lines);
            }
        }

        /// <summary>
        /// Reads settings written by SaveToXML; missing values keep their defaults.
        /// </summary>
        public void LoadFromXML(XmlElement test)
        {
            Name = test.ReadValue("Name", Name);
            Testtype = test.ReadValue("TestType", Testtype);
            AutoRun = test.ReadValue("AutoRun", AutoRun);
            Stimulustype = test.ReadValue("StimulusType", Stimulustype);
            StimulusLevel = test.ReadValue("StimulusLevel", StimulusLevel);
            StimulusTolerance = test.ReadValue("StimulusTolerance", StimulusTolerance);
            MaxNoiseLevel = test.ReadValue("MaxNoiseLevel", MaxNoiseLevel);
            NoiseRejectionOff = test.ReadValue("NoiseRejectionOff", NoiseRejectionOff);
            DurationAsSeconds = test.ReadValue("DurationAsSeconds", DurationAsSeconds);
            TestDuration = test.ReadValue("TestDuration", TestDuration);
            MinSweepCount = test.ReadValue("MinSweepCount", MinSweepCount);
            MinTotalOAE = test.ReadValue("MinTotalOAE", MinTotalOAE);
            MinOAE = test.ReadValue("MinOAE", MinOAE);
            WaveReproducability = test.ReadValue("WaveReproducability", WaveReproducability);
            WaveReproducabilityStart = test.ReadValue("WaveReproducabilityStart", WaveReproducabilityStart);
            WaveReproducabilityEnd = test.ReadValue("WaveReproducabilityEnd", WaveReproducabilityEnd);
            HiPassCutOff = test.ReadValue("HiPassCutOff", HiPassCutOff);
            RecordingWindowStart = test.ReadValue("RecordingWindowStart", RecordingWindowStart);
            RecordingWindowEnd = test.ReadValue("RecordingWindowEnd", RecordingWindowEnd);
            EnableStopCriteria = test.ReadValue("EnableStopCriteria", EnableStopCriteria);
            PassReferEnable = test.ReadValue("PassReferEnable", PassReferEnable);
            MinNumberBandsToPass = test.ReadValue("MinNumberBandsToPass", MinNumberBandsToPass);
            BandInformation = test.ReadValue("BandInformation", BandInformation);
            MeasureAtAmbPressure = test.ReadValue("MeasureAtAmbPressure", MeasureAtAmbPressure);
            ForcedStart = test.ReadValue("ForcedStart", ForcedStart);
            ViewBothEar = test.ReadValue("ViewBothEar", ViewBothEar);
            ShowSummaryView = test.ReadValue("ShowSummaryView", ShowSummaryView);
            EchoViewType = test.ReadValue("EchoViewType", EchoViewType);
            ViewType = test.ReadValue("ViewType", ViewType);
            ShowSnrLabels = test.ReadValue("ShowSnrLabels", ShowSnrLabels);
            TestLineData.Clear();
            foreach (XmlElement line in test.SelectElements("Lines/Line"))
            {
                TestLineData.Add(TestLineSetting.LoadFromXML(line));
            }
        }

        private void AddCenterBand(int start, int end, int center, int minSnr)
        {
            TestLineData.Add(new TestLineSetting
            {
                StartFrequency = start,
                EndFrequency = end,
                ExactStartFrequency = start,
                ExactEndFrequency = end,
                CenterFrequency = center,
                MinSNR = minSnr
            });
        }
    }
}
