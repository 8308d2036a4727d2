/*
 * Exports a module's session document to Noah actions and turns the actions back into sessions.
 * Store restamps the exported actions as Noah would keep them before Import or Sessions reads
 * them. The tests check the data type codes and formats per module and Noah version, the journal
 * action made from the session report, and the impedance records in format 501 and in the binary
 * format 100. They also cover reading another program's standard data and choosing the latest
 * action group. One test instead runs an older program's binary impedance record through the
 * legacy data converter. The private helpers parse the resulting XML with the session namespace
 * bound to the prefix ns, and read Int16 values at fixed offsets of binary records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using HIMSA.Admittance.Format501;
using SoltaRia;
using SoltaRia.DataTransferObjects;
using SoltaRia.Dto;
using SoltaRia.Enums;
using Xunit;

namespace Tests.Conversion
{
    /// <summary>
    /// A session of each module converted to its Noah actions (standard record as public data, the
    /// compressed session document as private data) and back; and an older program's record converted
    /// to a session.
    /// </summary>
    public class NoahConverterTests
    {
        /// <summary>
        /// Module id that Store and the private-data test give to actions, marking them as the
        /// suite's own; the test of another program's data uses a different id.
        /// </summary>
        private const int TitanSuiteModuleId = 0x00160018;

        /// <summary>
        /// Create date of the test sessions. Each exported action's ActionGroup is expected to
        /// equal it, and other tests shift it by a day or by hours to make separate groups.
        /// </summary>
        private static readonly DateTime Measured = new DateTime(2024, 5, 6, 10, 30, 0);

        /// <summary>
        /// Each row holds the module, the Noah version passed to the factory, the session document,
        /// the expected data type codes of the measurement actions in order, and their expected
        /// format. The two impedance rows differ only in the Noah version, which gives format 501
        /// at 430 and format 100 at 420.
        /// </summary>
        public static IEnumerable<object[]> Modules()
        {
            yield return new object[] { ModuleId.IMP, 430, SessionDocuments.Impedance(), new short[] { 15, 16 }, (short)501 };
            yield return new object[] { ModuleId.IMP, 420, SessionDocuments.Impedance(), new short[] { 15, 16 }, (short)100 };
            yield return new object[] { ModuleId.DPOAE, 430, SessionDocuments.Dpoae(), new short[] { 13, 14 }, (short)200 };
            yield return new object[] { ModuleId.TEOAE, 430, SessionDocuments.Teoae(), new short[] { 12 }, (short)200 };
            yield return new object[] { ModuleId.ABRIS, 430, SessionDocuments.Abris(), new short[] { 7 }, (short)100 };
        }

        /// <summary>
        /// Code 256 is left out of the measurements because
        /// TheSessionReportBecomesTheModulesJournalEntry shows it is the journal action. FormatExt
        /// must equal the module id shifted right by 16, its high half word as a short. After
        /// import, only the Measured elements are compared, in document order.
        /// </summary>
        [Theory]
        [MemberData(nameof(Modules))]
        public void ASessionBecomesOneActionPerEarMeasuredAndComesBackWithTheSameMeasurements(ModuleId module, int noahVersion, string document, short[] dataTypes, short format)
        {
            INoahConverter converter = Converter(noahVersion);

            List<ActionDTO> actions = converter.Export(Session(module, document)).ToList();

            List<ActionDTO> measurements = actions.Where(action => action.DataType.Code != 256).ToList();
            Assert.Equal(dataTypes, measurements.Select(action => action.DataType.Code).ToArray());
            Assert.All(measurements, action => Assert.Equal(format, action.DataType.Format));
            Assert.All(measurements, action => Assert.Equal((short)((int)module >> 16), action.DataType.FormatExt));
            Assert.All(actions, action => Assert.Equal(Measured, action.ActionGroup));

            // Store gives the actions ids, guids and the suite's module id before import, as Noah
            // would hand them back.
            SessionDTOv2 session = converter.Import(Store(actions));

            Assert.Equal(module, session.MainCategory);
            Assert.Equal(Measured, session.CreateDate);
            Assert.Equal(MeasuredResults(document), MeasuredResults(Encoding.UTF8.GetString(session.Data)));
        }

        [Fact]
        public void AResultsEarIsReadByAnyNameOfTheSuitesEarSide()
        {
            // Only the spelling of the right ear changes, so code 12 shows the ear is still found
            // under the name EarRight.
            string document = SessionDocuments.Teoae().Replace("<EarSide>Right</EarSide>", "<EarSide>EarRight</EarSide>");

            List<ActionDTO> actions = Converter(430).Export(Session(ModuleId.TEOAE, document)).ToList();

            Assert.Equal(new short[] { 12 }, actions.Select(action => action.DataType.Code).ToArray());
        }

        [Fact]
        public void AnImpedanceEarWhoseResultsMeasuredNothingGetsNoAction()
        {
            // The left ear's reflex line without points and the placeholder of a tympanometry test
            // without lines, as the impedance module keeps them.
            string empty = "<Measured><XYDataOrigin>ReflexTestData</XYDataOrigin><EarSide>left</EarSide><Level>80</Level><Stimulus>_1_kHz</Stimulus>" +
                "<Output>Ipsi</Output><ReflexDetected>false</ReflexDetected></Measured><Measured><XYDataOrigin>NONE</XYDataOrigin><EarSide>EarLeft</EarSide></Measured>";
            // Every Left tympanogram and reflex is moved to the right ear, so all measured results
            // belong to the right ear.
            string document = SessionDocuments.Impedance().Replace("<EarSide>Left</EarSide>", "<EarSide>Right</EarSide>");
            // A recorded block with only the empty left-ear results goes in before the end of
            // Data. The export is then expected to give code 16 alone and no action for the left
            // ear.
            document = document.Insert(document.IndexOf("</Data>", StringComparison.Ordinal), "<RecordedData><Settings />" + empty + "</RecordedData>");

            List<ActionDTO> actions = Converter(430).Export(Session(ModuleId.IMP, document)).ToList();

            Assert.Equal(new short[] { 16 }, actions.Where(action => action.DataType.Code != 256).Select(action => action.DataType.Code).ToArray());
        }

        [Fact]
        public void TheSessionReportBecomesTheModulesJournalEntry()
        {
            List<ActionDTO> actions = Converter(430).Export(Session(ModuleId.IMP, SessionDocuments.Impedance())).ToList();

            // Exactly one action has code 256. Its public data is the report text, decoded from
            // the base64 in the session settings, and it has no private data.
            ActionDTO journal = Assert.Single(actions, action => action.DataType.Code == 256);
            Assert.Equal((short)FormatExtModuleIdTypes.IMP, journal.DataType.FormatExt);
            Assert.Equal(SessionDocuments.ReportText, Encoding.Default.GetString(journal.PublicData));
            Assert.Null(journal.PrivateData);
            // The first action's description begins with the session's NoahComment, Follow-up, and
            // then names the module and the ear.
            Assert.StartsWith("Follow-up, Impedance data left ear", actions.First().Description);
        }

        [Fact]
        public void ThePrivateDataIsTheCompressedSessionDocument()
        {
            string document = SessionDocuments.Impedance();
            INoahConverter converter = Converter(430);
            ActionDTO action = converter.Export(Session(ModuleId.IMP, document)).First();
            // the action without its standard record: the session can only come from the private data
            ActionDTO privateOnly = ActionDTOFactory.CreateFull(TitanSuiteModuleId, 1, Guid.NewGuid(), action.DataType, null, action.PrivateData, Measured, Measured, Measured, action.Description, null);

            // Public data is null, so the session can only come from the private data. Both
            // documents are parsed by Load and compared as OuterXml.
            SessionDTOv2 session = converter.Import(new[] { privateOnly });

            Assert.Equal(Load(Encoding.UTF8.GetBytes(document)).OuterXml, Load(session.Data).OuterXml);
        }

        [Fact]
        public void ImpedanceFormat501HoldsTheTympanogramsAndReflexesOfTheActionsEar()
        {
            // The first exported action is the left ear's. It holds only that ear's tympanogram,
            // with peak -20, probe 226, canal volume 1.1, 21 curve points from -300, and the
            // PressureGradient 85.
            ActionDTO left = Converter(430).Export(Session(ModuleId.IMP, SessionDocuments.Impedance())).First();

            HIMSAAdmittanceStandard standard = Deserialize(left.PublicData);

            TympanogramTest_Type tympanogram = Assert.Single(standard.TympanogramTest);
            Assert.Equal(-20, tympanogram.Pressure);
            Assert.Equal(226, tympanogram.MeasurementCondition.ProbeFrequency.Item);
            var volume = ((Admittance_TypeMeasured)tympanogram.CanalVolume.Item).AdmittancePointMeasured;
            Assert.Equal(1.1, (double)volume.B, 6);
            var curve = (AdmittanceCurve_TypeMeasured)tympanogram.AdmittanceCurve.Item;
            Assert.Equal(21, curve.MeasuredAdmittancePoints.Length);
            Assert.Equal(-300, curve.MeasuredAdmittancePoints[0].Pressure);
            var gradient = (AdmittanceValueMeasured_Type)tympanogram.Gradient.GradientValue.Item;
            Assert.Equal(85, (double)gradient.B, 6);

            // The left reflex was written as 95, _1_kHz, Contra and detected. Point 3 is at 300
            // ms, the first time whose change is 0.05 rather than 0.
            ReflexTest_Type reflex = Assert.Single(standard.ReflexTest);
            Assert.Equal(1000, reflex.StimulusFrequency);
            Assert.Equal(ReflexOutput_Type.Contralateral, reflex.StimulusOutput);
            Assert.Equal(95, reflex.StimulusLevel);
            Assert.True(reflex.ReflexDetected);
            // Times are stored in seconds, the change at a 90 degree phase in DeltaB.
            Assert.Equal(0.3m, reflex.ReflexPoints[3].Time);
            Assert.Equal(0.05, (double)reflex.ReflexPoints[3].DeltaB, 6);
        }

        [Fact]
        public void ImpedanceFormat501WrittenByAnotherProgramIsReadFromThePublicData()
        {
            INoahConverter converter = Converter(430);
            List<ActionDTO> exported = converter.Export(Session(ModuleId.IMP, SessionDocuments.Impedance())).ToList();
            // Another program's actions carry the standard data only.
            List<ActionDTO> actions = exported.Select(action => ActionDTOFactory.CreateFull(0x00030001, 1, Guid.NewGuid(), action.DataType, action.PublicData, null, Measured, Measured, Measured, action.Description, null)).ToList();

            // With a foreign module id and no private data, the session is rebuilt from the format
            // 501 public data into the Measured elements of the suite's document.
            SessionDTOv2 session = converter.Import(actions);

            XmlDocument document = Load(session.Data);
            // The left tympanogram keeps its peak, compliance and volume, and all 21 points of the
            // curve.
            XmlElement tymp = Single(document, "//ns:Measured[ns:XYDataOrigin='TympTestData' and ns:EarSide='Left']");
            Assert.Equal("-20", Value(tymp, "ns:PeakPressure"));
            Assert.Equal(0.8, double.Parse(Value(tymp, "ns:Compliance"), System.Globalization.CultureInfo.InvariantCulture), 4);
            Assert.Equal(1.1, double.Parse(Value(tymp, "ns:Volume"), System.Globalization.CultureInfo.InvariantCulture), 4);
            Assert.Equal(21, tymp.SelectNodes("ns:Measurement/ns:XYZData", Names(document)).Count);
            // The right reflex keeps its _2_kHz stimulus, its Ipsi output and its undetected
            // result.
            XmlElement reflex = Single(document, "//ns:Measured[ns:XYDataOrigin='ReflexTestData' and ns:EarSide='Right']");
            Assert.Equal("_2_kHz", Value(reflex, "ns:Stimulus"));
            Assert.Equal("Ipsi", Value(reflex, "ns:Output"));
            Assert.Equal("false", Value(reflex, "ns:ReflexDetected"));
        }

        [Fact]
        public void ImpedanceFormat100IsTheFixedSizeBinaryRecord()
        {
            // Noah 420 selects format 100. The expected length is 3 × 1538 + 16 × 796 + 4532 + 814
            // = 4614 + 12736 + 5346 = 22696 bytes.
            ActionDTO left = Converter(420).Export(Session(ModuleId.IMP, SessionDocuments.Impedance())).First();

            // 3 tympanograms of 1538 bytes, 16 reflexes of 796, intact (4532) and perforated (814) ETF.
            Assert.Equal(22696, left.PublicData.Length);
            // A tympanogram: the curve (units, point count, 250 points), peak and canal volume, gradient,
            // pressure, resonance, result, then its conditions (probe tone first).
            var record = new BinaryReader(new MemoryStream(left.PublicData));
            // Offsets are in bytes, read as little-endian Int16. The units at 0 read 3, the point
            // count at 4 reads 21, and the first point's pressure at 6 reads -300. The 250 points
            // end at 1506; peak (8), volume (8) and gradient (6) follow, so pressure is at 1528
            // and the probe tone at 1534, in the last 4 bytes of the slot.
            Assert.Equal(3, Int16At(record, 0));
            Assert.Equal(21, Int16At(record, 4));
            Assert.Equal(-300, Int16At(record, 6));
            Assert.Equal(-20, Int16At(record, 1506 + 8 + 8 + 6));
            Assert.Equal(226, Int16At(record, 1534));
            // The second tympanogram slot is empty: its fields hold the undefined marker.
            Assert.Equal(-32767, Int16At(record, 1538));
            // A reflex: its conditions, test type, signal, side, frequency, level, pressure, result.
            int reflex = 3 * 1538;
            // Reflexes start after the three tympanogram slots, at 3 × 1538 = 4614. The first is
            // the left contralateral reflex: probe 226 at +0, test type 5 at +4, side 2 at +8,
            // 1000 Hz at +10, level 95 at +12 and result 1 at +16.
            Assert.Equal(226, Int16At(record, reflex));
            Assert.Equal(5, Int16At(record, reflex + 4));
            Assert.Equal(2, Int16At(record, reflex + 8));
            Assert.Equal(1000, Int16At(record, reflex + 10));
            Assert.Equal(95, Int16At(record, reflex + 12));
            Assert.Equal(1, Int16At(record, reflex + 16));
        }

        /// <summary>
        /// The wideband block for the left ear carries a peak pressure of -35, NaN, or none at all.
        /// Format 501 sets PressureSpecified only for a number; format 100 writes the number, or
        /// the undefined marker -32767, at offset 1528.
        /// </summary>
        [Theory]
        [InlineData("<TympPeakPressure>-35</TympPeakPressure>", true, -35)]
        [InlineData("<TympPeakPressure>NaN</TympPeakPressure>", false, -32767)]
        [InlineData("", false, -32767)]
        public void AWidebandTympanogramKeepsItsPeakPressureOrItsLackOfOneInEitherFormat(string peakPressure, bool specified, short pressure100)
        {
            string document = SessionDocuments.Impedance();
            document = document.Insert(document.IndexOf("</Data>", StringComparison.Ordinal), SessionDocuments.Wideband("Left", peakPressure));

            TympanogramTest_Type wideband = Deserialize(Converter(430).Export(Session(ModuleId.IMP, document)).First().PublicData)
                .TympanogramTest.Single(tymp => (int)tymp.MeasurementCondition.ProbeFrequency.Item == 1000);
            // The wideband tympanogram is told apart from the impedance ones by its probe
            // frequency of 1000; the others are 226.
            Assert.Equal(specified, wideband.PressureSpecified);
            // Format 100 puts the wideband tympanogram in the first slot.
            var record = new BinaryReader(new MemoryStream(Converter(420).Export(Session(ModuleId.IMP, document)).First().PublicData));
            Assert.Equal(1000, Int16At(record, 1534));
            Assert.Equal(pressure100, Int16At(record, 1506 + 8 + 8 + 6));
        }

        [Fact]
        public void SessionsAreFoundPerActionGroupWithTheActionsTheyCameFrom()
        {
            INoahConverter converter = Converter(430);
            // The two exports are stored separately, with the DPOAE one dated a day later.
            // Sessions must split the mixed actions into two sessions, each carrying the guids
            // that Store gave its own actions.
            List<ActionDTO> first = Store(converter.Export(Session(ModuleId.IMP, SessionDocuments.Impedance())));
            List<ActionDTO> second = Store(converter.Export(new SessionDTOv2(Guid.NewGuid(), Measured.AddDays(1), ModuleId.DPOAE, Encoding.UTF8.GetBytes(SessionDocuments.Dpoae()), null)));

            var sessions = converter.Sessions(first.Concat(second)).ToList();

            Assert.Equal(2, sessions.Count);
            var impedance = Assert.Single(sessions, found => found.Session.MainCategory == ModuleId.IMP);
            Assert.Equal(first.Select(action => action.ActionGuid).OrderBy(id => id), impedance.Ids.OrderBy(id => id));
            var dpoae = Assert.Single(sessions, found => found.Session.MainCategory == ModuleId.DPOAE);
            Assert.Equal(Measured.AddDays(1), dpoae.Session.CreateDate);
            Assert.Equal(second.Select(action => action.ActionGuid).OrderBy(id => id), dpoae.Ids.OrderBy(id => id));
        }

        [Fact]
        public void ImportReadsTheLatestActionGroup()
        {
            INoahConverter converter = Converter(430);
            // The second export is dated two hours later, has its peak changed to -45, and gets a
            // modified date two hours later; Import must return that group alone.
            string later = SessionDocuments.Impedance().Replace("<PeakPressure>-20</PeakPressure>", "<PeakPressure>-45</PeakPressure>");
            List<ActionDTO> actions = Store(converter.Export(Session(ModuleId.IMP, SessionDocuments.Impedance())))
                .Concat(Store(converter.Export(new SessionDTOv2(Guid.NewGuid(), Measured.AddHours(2), ModuleId.IMP, Encoding.UTF8.GetBytes(later), null)), Measured.AddHours(2)))
                .ToList();

            SessionDTOv2 session = converter.Import(actions);

            Assert.Equal(Measured.AddHours(2), session.CreateDate);
            Assert.Contains("<PeakPressure>-45</PeakPressure>", Encoding.UTF8.GetString(session.Data));
        }

        [Fact]
        public void NoahBeforeVersion4IsNotSupported()
        {
            // The factory rejects Noah version 399; versions 420 and 430 are created elsewhere in
            // these tests.
            Assert.Throws<NotSupportedException>(() => new NoahConverterFactory().Create(399, new ListLogger()));
        }

        [Fact]
        public void AnAmplivox102TympStartingLaterInTheRecordIsConvertedForEitherEar()
        {
            // The record: a 78-byte header, then the left and the right ear's 856 bytes; each ear's tymp
            // is processed (offset 218) and starts at sample 10 (offset 248) of a 200 to -400 daPa sweep.
            var record = new byte[78 + 2 * 856];
            // The record is 78 + 2 × 856 = 1790 bytes. The same four fields are written at each
            // ear's base, 78 for the left ear and 934 for the right, as little-endian Int16 values
            // by BitConverter.
            foreach (int ear in new[] { 78, 78 + 856 })
            {
                BitConverter.GetBytes((short)1).CopyTo(record, ear + 218);
                BitConverter.GetBytes((short)10).CopyTo(record, ear + 248);
                BitConverter.GetBytes((short)200).CopyTo(record, ear + 252);
                BitConverter.GetBytes((short)-400).CopyTo(record, ear + 254);
            }
            // Wrapped as the OtoAccess session wraps the instrument text of an older program.
            XmlDocument legacy = ZALNERO.Common.XmlTools.XmlHelper.CreateDocument("LegacyData-DFE58F0D-D4B3-4c54-80E0-7227C644DC6F", "", "1");
            // The record is stored as hexadecimal text: BitConverter.ToString gives byte pairs
            // joined by dashes, and the dashes are removed.
            ZALNERO.Common.XmlTools.XmlHelper.AddElement(legacy.DocumentElement, "Data", BitConverter.ToString(record).Replace("-", ""));

            // The impedance legacy converter turns the wrapped record into a session document
            // dated Measured.
            XmlDocument document = ZALNERO.Common.Data.DataConverter.MagicFactory.GetConverter(SELDAVEX.Common.DatabaseInterface.ModuleId.IMP).Convert(legacy, null, Measured);

            foreach (string ear in new[] { "Left", "Right" })
            {
                XmlElement tymp = Single(document, "//ns:Measured[ns:XYDataOrigin='TympTestData' and ns:EarSide='" + ear + "']");
                XmlNodeList points = tymp.SelectNodes("ns:Measurement/ns:XYZData", Names(document));
                // Each ear must give 90 points, the first at 140 rather than at the sweep start of
                // 200, because the tymp starts at sample 10.
                Assert.Equal(90, points.Count);
                Assert.Equal("140", Value((XmlElement)points[0], "ns:X"));
            }
        }

        /// <summary>
        /// The factory chooses the converter by the Noah version; messages go to a fresh
        /// ListLogger.
        /// </summary>
        private static INoahConverter Converter(int noahVersion)
        {
            return new NoahConverterFactory().Create(noahVersion, new ListLogger());
        }

        /// <summary>
        /// A new session with its own guid, dated Measured, holding the document as UTF-8 bytes.
        /// </summary>
        private static SessionDTOv2 Session(ModuleId module, string document)
        {
            return new SessionDTOv2(Guid.NewGuid(), Measured, module, Encoding.UTF8.GetBytes(document), null);
        }

        /// <summary>
        /// The actions as Noah stores them: with ids, guids, the suite's module id and dates.
        /// </summary>
        private static List<ActionDTO> Store(IEnumerable<ActionDTO> actions, DateTime? modified = null)
        {
            // Ids count from 1 in export order. The action group is used as the create and action
            // dates, and the modified date is the given one or else the group.
            return actions.Select((action, index) => ActionDTOFactory.CreateFull(
                TitanSuiteModuleId, index + 1, Guid.NewGuid(), action.DataType, action.PublicData, action.PrivateData,
                action.ActionGroup, action.ActionGroup, modified ?? action.ActionGroup, action.Description, null)).ToList();
        }

        /// <summary>
        /// The measured results of a document, as text, in document order.
        /// </summary>
        private static List<string> MeasuredResults(string xml)
        {
            XmlDocument document = Load(Encoding.UTF8.GetBytes(xml));
            // Collects every Measured element at any depth as OuterXml, so a round trip compares
            // the results and not the settings or the report.
            return document.SelectNodes("//ns:Measured", Names(document)).Cast<XmlElement>().Select(element => element.OuterXml).ToList();
        }

        private static XmlDocument Load(byte[] data)
        {
            var document = new XmlDocument();
            // Removes a leading U+FEFF that GetString keeps from a byte-order mark, because
            // LoadXml does not accept it before the declaration.
            document.LoadXml(Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
            return document;
        }

        private static XmlNamespaceManager Names(XmlDocument document)
        {
            // The documents declare their namespace as the default, and XPath needs a prefix to
            // match such elements, hence ns.
            var names = new XmlNamespaceManager(document.NameTable);
            names.AddNamespace("ns", SessionDocuments.Namespace);
            return names;
        }

        private static XmlElement Single(XmlDocument document, string path)
        {
            // Fails the test unless the path matches exactly one element.
            return Assert.Single(document.SelectNodes(path, Names(document)).Cast<XmlElement>());
        }

        private static string Value(XmlElement element, string path)
        {
            // Text of the first node at a path relative to the element, resolved with the
            // element's own document's names.
            return element.SelectSingleNode(path, Names(element.OwnerDocument)).InnerText;
        }

        private static HIMSAAdmittanceStandard Deserialize(byte[] data)
        {
            // Public data is parsed as XML into the root type of the HIMSA admittance standard.
            return (HIMSAAdmittanceStandard)new XmlSerializer(typeof(HIMSAAdmittanceStandard)).Deserialize(new MemoryStream(data));
        }

        private static short Int16At(BinaryReader record, int offset)
        {
            // Seeks to the absolute offset before each read, so offsets can be read in any order.
            record.BaseStream.Position = offset;
            return record.ReadInt16();
        }

        /// <summary>
        /// Logger that keeps Info, Warn and Error messages in one list, with the exception's text
        /// appended to Error messages.
        /// </summary>
        private class ListLogger : ILogger
        {
            public List<string> Messages { get; } = new List<string>();

            public void Info(string message)
            {
                Messages.Add(message);
            }

            public void Warn(string message)
            {
                Messages.Add(message);
            }

            public void Error(string message, Exception e)
            {
                Messages.Add(message + ": " + e);
            }
        }
    }
}
