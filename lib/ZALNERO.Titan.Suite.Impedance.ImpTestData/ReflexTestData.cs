using System;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpTestData
{
    /// <summary>
    /// The result of a reflex test (fixed intensity, growth, decay or latency): the reflex lines of
    /// each ear, kept in a matrix a side, and the test's settings, which both matrices share. It is
    /// saved as the other tests are: the settings under Settings/TypeSettings, and under
    /// Data/RecordedData a copy of them followed by one Measured element a reflex line.
    /// </summary>
    public class ReflexTestData : TestData
    {
        public ReflexTestData(TestType type)
            : base(type)
        {
            ReflexMatrixDataLeft = CreateMatrix(EarSide.Left);
            ReflexMatrixDataRight = CreateMatrix(EarSide.Right);
        }

        public ReflexMatrixData ReflexMatrixDataLeft { get; }

        public ReflexMatrixData ReflexMatrixDataRight { get; }

        /// <summary>
        /// The matrix of the given ear; any side but the right one gives the left matrix.
        /// </summary>
        public ReflexMatrixData GetReflexMatrixData(EarSide side)
        {
            return side == EarSide.Right ? ReflexMatrixDataRight : ReflexMatrixDataLeft;
        }

        /// <summary>
        /// Gives both matrices the settings.
        /// </summary>
        public void SetReflexTestSettings(TestSettings settings)
        {
            ReflexMatrixDataLeft.SetTestSettings(settings);
            ReflexMatrixDataRight.SetTestSettings(settings);
        }

        /// <summary>
        /// True when a line of the ear (of either ear for an undefined side) holds more than one
        /// point.
        /// </summary>
        public override bool HasData(EarSide side)
        {
            return (side != EarSide.Right && LinesHaveData(ReflexMatrixDataLeft))
                || (side != EarSide.Left && LinesHaveData(ReflexMatrixDataRight));
        }

        public override void ClearAll()
        {
            base.ClearAll();
            ReflexMatrixDataLeft.Clear();
            ReflexMatrixDataRight.Clear();
        }

        /// <summary>
        /// Reads a Test (or Session) element written by SaveToXML: the type from the first
        /// TypeSettings child, the settings, and a reflex line from every Measured element, which goes
        /// to the matrix of its ear.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            if (element.Name == "Session")
            {
                XmlElement test = element.OwnerDocument.CreateElement("Test");
                XmlHelper.Copy(element, test);
                element = test;
            }
            if (element.Name != "Test")
            {
                throw new Exception("Invalid input");
            }

            Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);
            TestSettings settings = CreateSettings(Testtype);
            settings.LoadFromXML(element);
            settings.TestName = XmlHelper.ReadValue(element, "TestName", settings.TestName);
            SetReflexTestSettings(settings);

            ReflexMatrixDataLeft.Clear();
            ReflexMatrixDataRight.Clear();
            foreach (XmlElement measured in XmlHelper.SelectNodes(element, "Data/RecordedData/Measured"))
            {
                ReflexTestDataLine line = CreateLine(Testtype);
                line.LoadFromXML(measured);
                GetReflexMatrixData(line.earSide).AddLoadedLine(line);
            }
        }

        public override void SaveToXML(XmlElement parent)
        {
            TestSettings settings = ReflexMatrixDataLeft.GetTestSettings();
            XmlElement recordedData = XmlHelper.AddElement(XmlHelper.AddElement(parent, "Data"), "RecordedData");
            if (settings != null)
            {
                XmlHelper.AddElement(parent, "TestName", settings.TestName);
                XmlElement settingsElement = XmlHelper.AddElement(parent, "Settings");
                settings.SaveSettingsToXML(XmlHelper.AddElement(XmlHelper.AddElement(settingsElement, "TypeSettings"), settings.Testtype.ToString()));
                recordedData.AppendChild(settingsElement.Clone());
            }
            else
            {
                XmlHelper.AddElement(parent, "TestName", "");
            }

            ReflexMatrixDataLeft.Renumber();
            ReflexMatrixDataRight.Renumber();
            foreach (ReflexTestDataLine line in ReflexMatrixDataLeft.TestDataLines.Where(line => line.earSide == EarSide.Left))
            {
                line.SaveToXML(XmlHelper.AddElement(recordedData, "Measured"));
            }
            foreach (ReflexTestDataLine line in ReflexMatrixDataRight.TestDataLines.Where(line => line.earSide == EarSide.Right))
            {
                line.SaveToXML(XmlHelper.AddElement(recordedData, "Measured"));
            }
        }

        /// <summary>
        /// The matrix of an ear.
        /// </summary>
        protected virtual ReflexMatrixData CreateMatrix(EarSide side)
        {
            return new ReflexMatrixData(side);
        }

        /// <summary>
        /// An empty reflex line of the test type, to load a saved one into.
        /// </summary>
        protected virtual ReflexTestDataLine CreateLine(TestType type)
        {
            switch (type)
            {
                case TestType.ReflexDecay:
                    return new ReflexDecayTestDataLine();
                case TestType.ReflexLatency:
                    return new ReflexLatencyTestDataLine();
                default:
                    return new ReflexTestDataLine();
            }
        }

        /// <summary>
        /// The settings object of the reflex test type.
        /// </summary>
        protected virtual TestSettings CreateSettings(TestType type)
        {
            switch (type)
            {
                case TestType.ReflexDecay:
                    return new ReflexDecaySettings();
                case TestType.ReflexLatency:
                    return new ReflexLatencySettings();
                default:
                    return new StandardReflexSettings(type);
            }
        }

        private static bool LinesHaveData(ReflexMatrixData matrix)
        {
            foreach (ReflexTestDataLine line in matrix.TestDataLines)
            {
                if (line.ResultData.GetCount() > 1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
