using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;
using SELDAVEX.Common.DatabaseInterface;
using Tests.DPOAE;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.Data.DataConverter;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.Data.DPTestData;
using ZALNERO.DPOAE.DPTestLogic;
using ZALNERO.Titan.Common.TitanHardware.OAE;
using ISession = SELDAVEX.Common.DatabaseInterface.ISession;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;

namespace Tests.Noah
{
    /// <summary>
    /// A DP-gram the instrument recorded for one ear, as the instrument's data parser writes it into
    /// a transferred session document (the other ear as the parser's placeholder, the settings in the
    /// suite's namespace), stored as a DPOAE session in the suite's Noah database, becomes the
    /// measured ear's action only and loads in the DPOAE module with its points.
    /// </summary>
    [Collection("Remoting")]
    public class TransferredDpSessionThroughNoahTests
    {
        private const string SuiteNamespace = "uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab";

        private static readonly Assembly Hardware = typeof(DpGramParser).Assembly;

        [Fact]
        public void ATransferredDpGramGoesToNoahAsItsEarAndLoadsInTheModule()
        {
            DpSimulatedInstrumentTests.Run(GetType(), nameof(TransferAndLoad));
        }

        /// <summary>On the suite given the Noah database, whose DPOAE module loads the session.</summary>
        private static void TransferAndLoad()
        {
            using (var suite = new SuiteOnScreen(SuiteNoah.Database()))
            {
                CommonSettings settings = DpSimulatedInstrumentTests.Protocol("DPOAE 1.5-6 kHz").Tests[0].CommonSettings;
                ISession transferred = suite.Client.GetInstance<ISession>();
                transferred.ModuleId = ModuleId.DPOAE.ToGuid();
                transferred.CreateDate = new DateTime(2024, 5, 6, 11, 0, 0);
                Assert.True(SessionTool.Convert(TransferredDocument(settings, (80, 85, -62), (160, -20, -70)), transferred));
                transferred.Save();

                Assert.Equal(new short[] { 14 }, SuiteNoah.MeasurementDataTypes());
                DpSessionManager sessions = DpSessionManager.Instance(LogicManager.Instance());
                sessions.LoadSessions(SuiteNoah.Client(false).Sessions);
                Session read = sessions.SessionList.Single(session => !session.IsCurrent);
                TestRecord record = Assert.Single(read.Test);
                Assert.Equal("DPGram", record.TestName);
                RecordedData right = record.GetData(EarSide.Right);
                Assert.Equal(new[] { (2000.0, 8.5, -6.2, true), (4000.0, -2.0, -7.0, false) }, right.Measured.TestLines.Select(line => (line.F2, line.DpLevel, line.Noise, line.DPFound)));
                Assert.Equal(-15, right.Measured.PeakPressure);
                Assert.False(record.HasData(EarSide.Left));
                Assert.Equal(EarSide.Left, record.Data[1].Measured.Earside);
            }
        }

        /// <summary>
        /// A transferred session with one DP-gram: the right ear's record of the points (F2 bin at
        /// 25 Hz a bin, DP and noise in tenths of a dB; the first found) and the left ear's
        /// placeholder, parsed by the instrument's DP-gram parser.
        /// </summary>
        private static XmlDocument TransferredDocument(CommonSettings settings, params (short F2Bin, short Dp, short Noise)[] points)
        {
            XmlDocument document = XmlHelper.CreateDocument("SaData");
            XmlElement session = document.DocumentElement.AddElement("Session");
            session.AddElement("ProtocolName", "DPOAE 1.5-6 kHz");
            session.AppendChild(document.ImportNode(SuiteSettings(document, string.Empty), true));
            XmlElement test = session.AddElement("Test");
            test.AddElement("TestName", "DPGram");
            XmlElement data = test.AddElement("Data");
            XmlElement testSettings = SuiteSettings(document, Inner(settings));
            var parser = new DpGramParser();

            int offset = 0;
            parser.Parse(Side.Left, new byte[0], ref offset, data.AddElement("RecordedData"), 0, testSettings, 2);

            Type fileType = Hardware.GetType("ZALNERO.Titan.Common.TitanHardware.OAE.Structures.DpDataFileStruct");
            Type pointType = Hardware.GetType("ZALNERO.Titan.Common.TitanHardware.OAE.Structures.DpPoint");
            int pointsAt = Marshal.SizeOf(fileType) + 130;
            var bytes = new byte[pointsAt + points.Length * Marshal.SizeOf(pointType)];
            Put(bytes, 0, fileType, "Pressure", -15);
            Put(bytes, 0, fileType, "MeasuredPoints", points.Length);
            Put(bytes, 0, fileType, "PassRefer", 1 | 4);
            for (int i = 0; i < points.Length; i++)
            {
                int at = pointsAt + i * Marshal.SizeOf(pointType);
                Put(bytes, at, pointType, "BinWidth", 25000);
                Put(bytes, at, pointType, "F2Bin", points[i].F2Bin);
                Put(bytes, at, pointType, "F1Bin", points[i].F2Bin * 100 / 122);
                Put(bytes, at, pointType, "DPLevel", points[i].Dp);
                Put(bytes, at, pointType, "NoiseLevel", points[i].Noise);
                Put(bytes, at, pointType, "TestPointDone", i == 0 ? 1 : 0);
                Put(bytes, at, pointType, "L1Level", 65);
                Put(bytes, at, pointType, "L2Level", 55);
            }

            offset = 0;
            parser.Parse(Side.Right, bytes, ref offset, data.AddElement("RecordedData"), bytes.Length, testSettings, 2);
            test.AppendChild(testSettings);
            return document;
        }

        /// <summary>
        /// Settings as the instrument's transfer gives them: a Settings element in the suite's namespace.
        /// </summary>
        private static XmlElement SuiteSettings(XmlDocument document, string innerXml)
        {
            XmlElement element = document.CreateElement("Settings", SuiteNamespace);
            element.InnerXml = innerXml;
            return element;
        }

        private static string Inner(CommonSettings settings)
        {
            var written = new System.IO.StringWriter();
            new XmlSerializer(typeof(CommonSettings)).Serialize(written, settings);
            var document = new XmlDocument();
            document.LoadXml(written.ToString());
            return document.DocumentElement.InnerXml;
        }

        /// <summary>
        /// Writes the value into the field of the instrument's record at the record's offset, in the
        /// field's size (little-endian).
        /// </summary>
        private static void Put(byte[] bytes, int at, Type record, string field, int value)
        {
            int position = at + Marshal.OffsetOf(record, field).ToInt32();
            Type type = record.GetField(field).FieldType;
            int size = Marshal.SizeOf(type.IsEnum ? Enum.GetUnderlyingType(type) : type);
            for (int i = 0; i < size; i++)
            {
                bytes[position + i] = (byte)(value >> (8 * i));
            }
        }
    }
}
