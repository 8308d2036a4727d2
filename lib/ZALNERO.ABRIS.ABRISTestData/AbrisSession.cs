using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.ABRIS.ABRISTestData
{
    /// <summary>
    /// One ABRIS screening session: per ear the detection curves (high or both, and low), the
    /// result, the electrode impedances before and after the test, the residual noise and the
    /// transducer, with the protocol it ran. It is stored as a "Session" element of the session
    /// data ("SaData") document.
    /// </summary>
    public class AbrisSession : IAbrisSession
    {
        private const string TestName = "ABRIS";

        private readonly Dictionary<EarSide, EarData> ears = new Dictionary<EarSide, EarData>
        {
            { EarSide.Right, new EarData() },
            { EarSide.Left, new EarData() }
        };

        /// <summary>
        /// A new, unsaved session created now.
        /// </summary>
        public AbrisSession()
        {
            Created = DateTime.Now;
        }

        /// <summary>
        /// The database session this one was saved to or loaded from; null until then.
        /// </summary>
        public ISession Session { get; set; }

        public ABRISTestResult LeftResult => ears[EarSide.Left].Result;

        public ABRISTestResult RightResult => ears[EarSide.Right].Result;

        public List<XYPoint> DataRightHi => ears[EarSide.Right].Hi;

        public List<XYPoint> DataRightLo => ears[EarSide.Right].Lo;

        public List<XYPoint> DataLeftHi => ears[EarSide.Left].Hi;

        public List<XYPoint> DataLeftLo => ears[EarSide.Left].Lo;

        public string Name => ABRISConstants.sessionPreName + Created.ToString("g", CultureInfo.CurrentCulture);

        public DateTime Created { get; set; }

        public bool IsSaved { get; set; }

        public string Report { get; set; } = "";

        public IHardwareInfo HardwareInfo { get; set; }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The status an electrode impedance (in ohms) is shown with: NULL for no reading (negative
        /// or the device's not-available value), else good: the instrument judges the contact and
        /// reports impedances only while it is good (a test ends when an electrode falls off).
        /// </summary>
        public static ElectrodeStatus GetElecStatus(int impedance)
        {
            if (impedance < 0 || impedance == ABRISConstants.ABRISNULL)
            {
                return ElectrodeStatus.StatusNULL;
            }

            return ElectrodeStatus.StatusGood;
        }

        /// <summary>
        /// Both sets the settings of both ears.
        /// </summary>
        public void SetProtocolSettings(IAbrisProtocolSettings ps, EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                ear.ProtocolSettings = ps;
            }
        }

        /// <summary>
        /// The right ear's settings, or the left ear's when the right has none.
        /// </summary>
        public IAbrisProtocolSettings GetProtocolSettings()
        {
            return ears[EarSide.Right].ProtocolSettings ?? ears[EarSide.Left].ProtocolSettings;
        }

        public void SetTransducer(TransducerType trd, EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                ear.Transducer = trd;
            }
        }

        /// <summary>
        /// The transducer the ear was tested with; Unknown for an ear without one or for Both.
        /// Stored and live sessions keep it alike, so isHistoric changes nothing.
        /// </summary>
        public TransducerType GetTransducer(EarSide side, bool isHistoric = false)
        {
            return ears.TryGetValue(side, out var ear) ? ear.Transducer : TransducerType.Unknown;
        }

        public void SetElectrodes(EarSide side, bool isBefore, int el1, int el2, int el3, int el4)
        {
            foreach (var ear in Ears(side))
            {
                var values = new[] { el1, el2, el3, el4 };
                if (isBefore)
                {
                    ear.ElectrodesBefore = values;
                }
                else
                {
                    ear.ElectrodesAfter = values;
                }
            }
        }

        /// <summary>
        /// A copy of the four impedances; -1 stands for no reading.
        /// </summary>
        public int[] GetElectrodes(EarSide side, bool isBefore)
        {
            if (!ears.TryGetValue(side, out var ear))
            {
                return new[] { -1, -1, -1, -1 };
            }

            return (int[])(isBefore ? ear.ElectrodesBefore : ear.ElectrodesAfter).Clone();
        }

        public void AddPoint(double time, double value, bool isLow, EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                (isLow ? ear.Lo : ear.Hi).Add(new XYPoint(time, value));
            }
        }

        /// <summary>
        /// Whether the ear (either ear for Both) has detection points.
        /// </summary>
        public bool HasData(EarSide side)
        {
            return Ears(side).Any(ear => ear.Hi.Count > 0 || ear.Lo.Count > 0);
        }

        /// <summary>
        /// Drops the ear's curves, result, impedances, noise and transducer (both ears for Both).
        /// </summary>
        public void Clear(EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                var settings = ear.ProtocolSettings;
                ear.Reset();
                ear.ProtocolSettings = settings;
            }
        }

        public void SetResult(ABRISTestResult res, EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                ear.Result = new ABRISTestResult(res);
            }
        }

        public void SetResidualNoise(int noise, EarSide side)
        {
            foreach (var ear in Ears(side))
            {
                ear.ResidualNoise = noise;
            }
        }

        public int GetResidualNoise(EarSide side)
        {
            return ears.TryGetValue(side, out var ear) ? ear.ResidualNoise : -1;
        }

        /// <summary>
        /// The time of the ear's last detection point, in whole seconds; 0 without points.
        /// </summary>
        public int GetTestTime(EarSide side)
        {
            var points = Ears(side).SelectMany(ear => ear.Hi.Concat(ear.Lo)).ToList();
            return points.Count == 0 ? 0 : (int)Math.Round(points.Max(point => point.X));
        }

        /// <summary>
        /// Reads the protocol from the element that holds it (the session's inner "Settings") and
        /// gives it to both ears.
        /// </summary>
        public void LoadProtocol(XmlElement element)
        {
            var protocolElement = XmlHelper.SelectSingleNode(element, "Protocol");
            if (protocolElement == null)
            {
                return;
            }

            var protocol = new ProtocolSettings();
            protocol.LoadFromXML(protocolElement);
            protocol.IsSaved = true;
            SetProtocolSettings(protocol, EarSide.Both);
        }

        /// <summary>
        /// Reads a "Session" element: creation time, report, protocol and each measured ear.
        /// </summary>
        public void LoadFromXML(XmlElement element)
        {
            Clear(EarSide.Both);
            Created = element.ReadValue("Created", Created);
            Report = element.ReadValue("Settings/Report", "");
            var protocolElement = XmlHelper.SelectSingleNode(element, "Settings/Settings");
            if (protocolElement != null)
            {
                LoadProtocol(protocolElement);
            }

            foreach (var measured in element.SelectElements("Test/Data/RecordedData/Measured/" + TestName))
            {
                var side = measured.ReadValue("EarSide", EarSide.Undefined);
                if (!ears.TryGetValue(side, out var ear))
                {
                    continue;
                }

                ear.ElectrodesBefore = ReadImpedances(measured, "ElectrodeStatusBefore");
                ear.ElectrodesAfter = ReadImpedances(measured, "ElectrodeStatusAfter");
                ear.Result.Hi_or_both = measured.ReadValue("HiOrBoth/@Result", TestResult.NOT_USED);
                ear.Result.Lo = measured.ReadValue("Low/@Result", TestResult.NOT_USED);
                ear.Hi.AddRange(ReadPoints(measured, "HiOrBoth/Point"));
                ear.Lo.AddRange(ReadPoints(measured, "Low/Point"));
                ear.ResidualNoise = measured.ReadValue("ResidualNoise", -1);
                ear.Transducer = measured.ReadValue("Transducer", TransducerType.Unknown);
            }

            IsSaved = true;
        }

        /// <summary>
        /// Writes the session as a "Session" element under the parent; only ears with data get a
        /// "Measured" element, the right ear first.
        /// </summary>
        public void SaveToXML(XmlElement parent)
        {
            var session = parent.AddElement("Session");
            session.WriteValue("Created", Created);
            session.WriteValue("Changed", DateTime.Now);
            session.AddElement("Module", TestName).AddAttribute("Version", GetType().Assembly.GetName().Version.ToString());
            var protocol = GetProtocolSettings();
            session.AddElement("ProtocolName", protocol?.Name ?? "");
            var settings = session.AddElement("Settings");
            settings.AddElement("Report", Report);
            settings.AddElement("Guid", protocol?.GuidString ?? "");
            protocol?.SaveToXML(settings.AddElement("Settings"));

            var test = session.AddElement("Test");
            test.AddElement("TestName", TestName);
            var recorded = test.AutoGetElement("Data/RecordedData");
            foreach (var side in new[] { EarSide.Right, EarSide.Left })
            {
                var ear = ears[side];
                if (ear.Hi.Count == 0 && ear.Lo.Count == 0)
                {
                    continue;
                }

                var measured = recorded.AddElement("Measured").AddElement(TestName);
                measured.AddElement("EarSide", side == EarSide.Right ? "Right" : "Left");
                WriteImpedances(measured.AddElement("ElectrodeStatusBefore"), ear.ElectrodesBefore);
                WriteImpedances(measured.AddElement("ElectrodeStatusAfter"), ear.ElectrodesAfter);
                WritePoints(measured.AddElement("HiOrBoth"), ear.Result.Hi_or_both, ear.Hi);
                WritePoints(measured.AddElement("Low"), ear.Result.Lo, ear.Lo);
                measured.WriteValue("ResidualNoise", ear.ResidualNoise);
                measured.WriteValue("Transducer", ear.Transducer);
            }
        }

        private IEnumerable<EarData> Ears(EarSide side)
        {
            if (side == EarSide.Both)
            {
                return ears.Values;
            }

            return ears.TryGetValue(side, out var ear) ? new[] { ear } : new EarData[0];
        }

        private static int[] ReadImpedances(XmlElement measured, string name)
        {
            return Enumerable.Range(1, 4).Select(i => measured.ReadValue(name + "/Imp" + i, -1)).ToArray();
        }

        private static void WriteImpedances(XmlElement element, int[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                element.WriteValue("Imp" + (i + 1), values[i]);
            }
        }

        private static IEnumerable<XYPoint> ReadPoints(XmlElement measured, string path)
        {
            return measured.SelectElements(path).Select(point => new XYPoint(point.ReadValue("Time", 0.0), point.ReadValue("Percent", 0.0)));
        }

        private static void WritePoints(XmlElement curve, TestResult result, List<XYPoint> points)
        {
            curve.WriteAttribute("Result", result);
            foreach (var point in points)
            {
                var element = curve.AddElement("Point");
                element.WriteValue("Time", point.X);
                element.WriteValue("Percent", point.Y);
            }
        }

        /// <summary>
        /// What the session keeps of one ear.
        /// </summary>
        private class EarData
        {
            public EarData()
            {
                Reset();
            }

            public List<XYPoint> Hi { get; private set; }

            public List<XYPoint> Lo { get; private set; }

            public ABRISTestResult Result { get; set; }

            public int[] ElectrodesBefore { get; set; }

            public int[] ElectrodesAfter { get; set; }

            public int ResidualNoise { get; set; }

            public TransducerType Transducer { get; set; }

            public IAbrisProtocolSettings ProtocolSettings { get; set; }

            public void Reset()
            {
                Hi = new List<XYPoint>();
                Lo = new List<XYPoint>();
                Result = new ABRISTestResult();
                ElectrodesBefore = new[] { -1, -1, -1, -1 };
                ElectrodesAfter = new[] { -1, -1, -1, -1 };
                ResidualNoise = -1;
                Transducer = TransducerType.Unknown;
                ProtocolSettings = null;
            }
        }
    }
}
