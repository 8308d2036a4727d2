/*
 * Builds an XML document rooted at SaData/Session from the binary test records of a combined
 * session, and caches it as bytes. ReadData first merges protocol and per-test settings from the
 * session setup into a dictionary keyed by upper-case test name. While doing so it prepares the
 * reflex matrix strategy and the ABRIS and TEOAE session settings. It then walks the left and
 * right record streams in step, handing each record to the IDataParser registered for its header
 * test id. The output of each parser is regrouped into Test/Data/RecordedData elements. Data runs
 * this work on first access, and TestNames and TestData parse those cached bytes again on every
 * call.
 */
using ZALNERO.Common.CommonTools.BitTools;
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.CommonTools.MarshalTools;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Common.TitanHardware.Impedance;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Xml;
using System.Xml.Linq;

namespace ZALNERO.Titan.Common.TitanHardware.Sync
{
    /// <summary>
    /// Every public member reads from the cached Data bytes or from values copied in the
    /// constructor.
    /// </summary>
    internal class XmlSession : IXmlSession
    {
        #region Fields

        /// <summary>
        /// Header test ids: they are the keys of dataParsers, and GetKeyFromTestId maps them to the
        /// upper-case settings keys.
        /// </summary>
        private const int TympanometryTestId = 0x20001;
        private const int ReflexGrowthTestId = 0x20002;
        private const int ReflexDecayTestId = 0x20003;
        private const int ReflexLatencyTestId = 0x20004;
        private const int Etf2TestId = 0x20005;
        private const int Etf3TestId = 0x20006;
        private const int Etf1TestId = 0x21001;
        private const int Etf1SecondTestId = 0x22001;
        private const int Etf1ThirdTestId = 0x23001;
        private const int DpGramTestId = 0x30001;
        private const int DpIoTestId = 0x30002;
        private const int AbrisTestId = 0x50000;
        private const int TeoaeTestId = 0x80001;
        /// <summary>
        /// Clears bits 12 to 15 so that id variants compare equal. For example, 0x21001, 0x22001
        /// and 0x23001 all mask to 0x20001, the same value as TympanometryTestId.
        /// </summary>
        private const long TestIdMask = 0xffff0fff;

        private readonly ICombinedSession2 combinedSession;
        /// <summary>
        /// Cached result of ReadData; it stays null until Data is first read.
        /// </summary>
        private byte[] data;
        private readonly IDictionary<int, IDataParser> dataParsers;
        private readonly ISession session;

        private readonly PlatformInformation platformInformation;
        /// <summary>
        /// Taken from the Strategy of the ReflexParser registered for the current reflex key.
        /// AdoptModuleDependentSessionSettings sets its size, reference matrix and cursors before
        /// any record is parsed.
        /// </summary>
        private IReflexMatrixStrategy reflexMatrixStrategy;

        /// <summary>
        /// Parser test names for which a side with no parsed data gets a parse of an empty buffer,
        /// so the test still produces elements for both ears.
        /// </summary>
        private readonly List<string> needDummySettingsParsers = new List<string>
        {
            "Reflex Latency",
            "Reflex Decay",
            "Reflex Growth",
            "DPGram",
            "DPIO"
        };

        /// <summary>
        /// Masked test ids whose test settings element is copied into the written Test element;
        /// other tests get only their data.
        /// </summary>
        private readonly List<long> testSettingsList = new List<long>
        {
            TympanometryTestId,
            Etf3TestId,
            Etf2TestId,
            TeoaeTestId,
            DpGramTestId,
            DpIoTestId
        };

        #endregion

        #region Constructors

        /// <summary>
        /// The session must also implement ICombinedSession2, because LoadData is called through
        /// that interface; any other implementation throws at once.
        /// </summary>
        public XmlSession(ISession session, ICombinedSession combinedSession, IDictionary<int, IDataParser> dataParsers)
        {
            this.session = session;

            this.combinedSession = combinedSession as ICombinedSession2;
            if (this.combinedSession == null)
            {
                throw new Exception("This is not supported!!!");
            }

            ModuleId = this.session.ModuleId;
            this.dataParsers = dataParsers;

            ProtocolName = combinedSession.ProtocolName;
            CreateDate = combinedSession.CreateDate;
            Side = combinedSession.Side;
            // Both values are empty, so the Platform element and its FirmwareVersion attribute are
            // written with empty text.
            platformInformation = new PlatformInformation("", "");
        }

        #endregion
        #region Implementation of IXmlSession

        public ModuleId ModuleId { get; }

        public string ProtocolName { get; }
        public DateTime CreateDate { get; }
        public Side Side { get; }

        public string Result => string.Empty;

        /// <summary>
        /// Each call loads the cached bytes into a new XmlDocument, so the first call also runs the
        /// whole ReadData conversion.
        /// </summary>
        public string[] TestNames => XmlHelper.Load(Data).DocumentElement.SelectElements("/SaData/Session/Test/TestName")
            .Select(x => x.InnerText)
            .ToArray();
        public string[] TestData => XmlHelper.Load(Data).DocumentElement.SelectElements("/SaData/Session/Test")
            .Select(x => x.OuterXml)
            .ToArray();

        /// <summary>
        /// Does nothing, so the bytes cached in data stay in place for the life of the object.
        /// </summary>
        public void ClearCache()
        {
        }

        /// <summary>
        /// Lazy: ReadData runs once and every later read returns the same array.
        /// </summary>
        public byte[] Data => data ?? (data = ReadData());

        #endregion
        /// <summary>
        /// Builds the document, reads both sides' raw buffers, merges the settings, then parses the
        /// records side by side. The returned byte array is the saved XML, or an empty array when
        /// there is no raw data.
        /// </summary>
        private byte[] ReadData()
        {
            XmlDocument doc = XmlHelper.CreateDocument("SaData");
            var session = doc.DocumentElement.AutoGetElement("Session");

            var platformElement = session.AutoGetElement("Platform");
            platformElement.InnerText = platformInformation.Name;
            platformElement.SetAttribute("FirmwareVersion", platformInformation.FirmwareVersion);

            // Created and Changed both take CreateDate, since the session gives no separate change
            // time.
            session.WriteValue("Created", CreateDate);
            session.WriteValue("Changed", CreateDate);

            byte[] rawDataLeft = null;
            // Side is a flag set, so one or both buffers may be loaded.
            if (Side.IsBitSet(Side.Left))
            {
                rawDataLeft = combinedSession.LoadData(Side.Left);
            }

            byte[] rawDataRight = null;
            if (Side.IsBitSet(Side.Right))
            {
                rawDataRight = combinedSession.LoadData(Side.Right);
            }

            // Only the first non-null buffer is checked. If the left buffer is present but empty,
            // an empty array is returned even when right data exists.
            if ((rawDataLeft ?? rawDataRight).IsNullOrEmpty())
            {
                return new byte[0];
            }

            int offset = 0;
            // The first header supplies the file-level test id and version. The offset is then
            // reset because the record loop reads that same header again as its first record.
            Header fileHeader = (rawDataLeft ?? rawDataRight).ReadStructure<Header>(ref offset);
            offset = 0;

            // The dictionary indexer throws KeyNotFoundException for a test id with no registered
            // parser.
            IDataParser parser = dataParsers[fileHeader.TestId];
            var module = session.AutoGetElement("Module");
            session.WriteValue("Module", parser.ModuleId.ToString());
            // The version attribute is written with a wildcard; a header version of 3 gives "3.*".
            module.WriteAttribute("Version", $"{fileHeader.Version}.*");
            session.WriteValue("ProtocolName", combinedSession.ProtocolName);
            var settingsElem = session.AutoGetElement("Settings");
            var sessionSettings = GetSessionSettings(this.session.Setup);
            if (settingsElem.OwnerDocument != null && sessionSettings != null)
            {
                settingsElem.AppendChild(settingsElem.OwnerDocument.ImportNode(sessionSettings, true));
            }

            // Test settings blocks are keyed by the name of the first child under TypeSettings.
            // When that name is missing, the key comes from the file-level parser id.
            var testSettings = GetTestSettings(this.session.Setup);
            var testSettingsDictionary = new Dictionary<string, List<XmlElement>>();

            var key = "NOT_SUPPORTED";
            foreach (var testSettingsBlock in testSettings)
            {
                key = testSettingsBlock.GetElementsByTagName("TypeSettings").Cast<XmlElement>().FirstOrDefault()?.FirstChild.Name;

                if (string.IsNullOrEmpty(key))
                {
                    key = GetKeyFromTestId(parser.Id);
                }

                // Only the first block for each key is stored, so every list in the dictionary
                // holds exactly one element.
                if (!testSettingsDictionary.ContainsKey(key.ToUpper()))
                {
                    testSettingsDictionary.Add(key.ToUpper(), new List<XmlElement> { testSettingsBlock });
                }

                // Runs once per settings block, before any record is parsed, so the reflex
                // strategy and the ABRIS/TEOAE settings are ready when parsing starts.
                AdoptModuleDependentSessionSettings(key, ref testSettings, settingsElem, sessionSettings);
            }

            // Both streams start at byte 0 and advance on their own offsets; one loop pass
            // consumes at most one record per side.
            int offsetLeft = offset;
            int offsetRight = offset;
            int prevTestId = 0;
            XmlElement dataEL;
            XmlElement dataER;
            XmlElement testDataElement = null;
            XmlElement recordedELCurr = null;
            XmlElement recordedERCurr = null;
            int testCount = 1;

            // The loop ends only when both buffers are exhausted or absent.
            while (rawDataLeft != null && offsetLeft < rawDataLeft.Length
            || rawDataRight != null && offsetRight < rawDataRight.Length)
            {
                // Holds the id of the last record that was actually parsed, so the pass can tell
                // below whether the test has changed.
                int lastTestId = prevTestId;
                XmlElement testSettingsElement = null;
                // Scratch document for this pass; parsers write into it and CreateRecordedElement
                // imports the useful children into the main document.
                XmlElement tempSession = XmlHelper.CreateDocument("tempSession").DocumentElement;
                IDataParser parserLeft = null;
                IDataParser parserRight = null;

                #region LEFT

                dataEL = null;

                if (rawDataLeft != null && offsetLeft < rawDataLeft.Length)
                {
                    int offsetLeftStart = offsetLeft;
                    // A zero Length means fewer bytes remain than a header needs. That ends the
                    // left stream, and continue skips the right side until the next pass.
                    var header = ReadHeader(rawDataLeft, ref offsetLeft);
                    if (header.Length == 0)
                    {
                        offsetLeft = rawDataLeft.Length;
                        continue;
                    }

                    // Header.Length counts the header itself. For example, a Length of 120 with a
                    // 20-byte header leaves a 100-byte payload, which is both checked and skipped.
                    int headerLength = offsetLeft - offsetLeftStart;

                    parserLeft = dataParsers[header.TestId];
                    if (!parserLeft.CheckFormat(header.Length - headerLength, header.Version) || parserLeft.GetType() == typeof(UnsupportedParser))
                    {
                        // A record in an unsupported or unrecognised format is skipped whole, and
                        // no data element is made for it.
                        offsetLeft += header.Length - headerLength;
                        parserLeft = null;
                    }
                    else
                    {
                        dataEL = tempSession.AddElement("dataElementL");

                        try
                        {
                            testSettingsElement = RetrieveTestSettings(header.TestId, testCount, testSettingsDictionary);
                            // The rowLength argument is the absolute end offset of the payload.
                            // The version passed is the file header's, not this record's.
                            ReadData(dataEL, parserLeft, Side.Left, rawDataLeft, ref offsetLeft, offsetLeft + header.Length - headerLength, testSettingsElement, fileHeader.Version);
                        }
                        catch (Exception)
                        {
                            // A parse failure drops only the element; offsetLeft stays wherever
                            // the parser moved it.
                            dataEL = null;
                        }

                        // prevTestId changes only for records that reach a parser, so skipped
                        // records never start a new test.
                        prevTestId = header.TestId;
                    }
                }

                #endregion

                #region RIGHT

                dataER = null;

                if (rawDataRight != null && offsetRight < rawDataRight.Length)
                {
                    int offsetRightStart = offsetRight;
                    var header = ReadHeader(rawDataRight, ref offsetRight);

                    // Unlike the left side, an exhausted right stream does not restart the loop,
                    // so a left record read in this pass is still written.
                    if (header.Length == 0)
                    {
                        offsetRight = rawDataRight.Length;
                    }
                    else
                    {
                        int headerLength = offsetRight - offsetRightStart;

                        parserRight = dataParsers[header.TestId];
                        if (!parserRight.CheckFormat(header.Length - headerLength, header.Version) || parserRight.GetType() == typeof(UnsupportedParser))
                        {
                            offsetRight += header.Length - headerLength;
                            parserRight = null;
                        }
                        else
                        {
                            dataER = tempSession.AddElement("dataElementR");
                            try
                            {
                                testSettingsElement = RetrieveTestSettings(header.TestId, testCount, testSettingsDictionary);
                                ReadData(dataER, parserRight, Side.Right, rawDataRight, ref offsetRight, offsetRight + header.Length - headerLength, testSettingsElement, fileHeader.Version);
                            }
                            catch
                            {
                                dataER = null;
                            }

                            prevTestId = header.TestId;
                        }
                    }
                }

                #endregion
                #region SetDummySettings 

                // Nothing was parsed on either side in this pass, so no Test element is written.
                if (parserLeft == null && parserRight == null)
                {
                    continue;
                }

                // When the left parser is in needDummySettingsParsers and the right side has no
                // data, the left parser fills a right element from an empty buffer. A null parser
                // name never matches the list.
                if (dataER == null && needDummySettingsParsers.Contains(parserLeft?.TestName))
                {
                    var roffset = 0;
                    dataER = tempSession.AddElement("dataElementR");
                    parserLeft.Parse(Side.Right, new byte[] { }, ref roffset, dataER, 0, testSettingsElement, fileHeader.Version);
                }

                if (dataEL == null && needDummySettingsParsers.Contains(parserRight?.TestName))
                {
                    var loffset = 0;
                    dataEL = tempSession.AddElement("dataElementL");
                    parserRight.Parse(Side.Left, new byte[] { }, ref loffset, dataEL, 0, testSettingsElement, fileHeader.Version);
                }

                // The first parsed record always counts as new, because lastTestId starts at 0.
                // Tympanometry (0x20001) followed by ETF1 (0x21001) does not, because both mask to
                // 0x20001.
                bool newTest = (prevTestId & TestIdMask) != (lastTestId & TestIdMask);
                if (newTest)
                {
                    testCount++;
                }

                #region WriteDataToXml

                // DP-IO records open a fresh Test element every time, even when the id repeats.
                if (newTest || (prevTestId & TestIdMask) == DpIoTestId)
                {
                    XmlElement testElement = XmlHelper.AddElement(session, "Test");
                    testElement.WriteValue("TestName", parserLeft?.TestName ?? parserRight?.TestName);
                    testDataElement = testElement.AutoGetElement("Data");

                    // testSettingsElement holds whichever side was retrieved last; the right side
                    // wins when both ears were parsed.
                    if (testSettingsElement != null && testSettingsList.Contains(prevTestId & TestIdMask))
                        testElement.AppendChild(testElement?.OwnerDocument?.ImportNode(testSettingsElement, true));
                    // Clearing these makes the next CreateRecordedElement call start new
                    // RecordedData elements under this Test.
                    recordedELCurr = null;
                    recordedERCurr = null;
                }

                // Structure 1 puts both ears into one RecordedData element through the shared
                // recordedELCurr. Structure 0 keeps a separate RecordedData element per ear.
                int testStructure = GetSuiteBasedStructure((parserLeft ?? parserRight).Id);
                switch (testStructure)
                {
                    case 0:
                        CreateRecordedElement(ref recordedELCurr, dataEL, testDataElement, testStructure);
                        CreateRecordedElement(ref recordedERCurr, dataER, testDataElement, testStructure);
                        break;
                    case 1:
                        CreateRecordedElement(ref recordedELCurr, dataEL, testDataElement, testStructure);
                        CreateRecordedElement(ref recordedELCurr, dataER, testDataElement, testStructure);
                        break;
                }

                #endregion
                #endregion
            }

            using (var ms = new MemoryStream())
            {
                doc.Save(ms);
                return ms.ToArray();
            }
        }

        #region Static Methods

        /// <summary>
        /// Returns the default Header, whose Length is 0, instead of reading past the end when the
        /// remaining bytes are fewer than the header size.
        /// </summary>
        private static Header ReadHeader(byte[] rawData, ref int offset)
        {
            return rawData.Length - offset < MarshalHelper.SizeOf<Header>() ? default(Header) : rawData.ReadStructure<Header>(ref offset);
        }

        /// <summary>
        /// A null buffer writes nothing; otherwise the parser writes into recordedElement and
        /// advances offset up to rowLength.
        /// </summary>
        private static void ReadData(XmlElement recordedElement, IDataParser dataParser, Side side, byte[] rawData, ref int offset, int rowLength, XmlElement testSettingsElement, byte version)
        {
            if (rawData == null)
            {
                return;
            }

            dataParser.Parse(side, rawData, ref offset, recordedElement, rowLength, testSettingsElement, version);
        }

        /// <summary>
        /// Prefers a Settings element directly under Protocol. Otherwise it builds a Settings
        /// element from the children of a Protocol nested in a Protocol, leaving out GUID, NAME and
        /// Test. The result is always a namespace-adopted copy in a new document.
        /// </summary>
        private static XmlElement GetSessionSettings(XmlElement sessionSetup)
        {
            var settingNodes = sessionSetup.GetElementsByTagName("Settings").Cast<XmlElement>().Where(n => n.ParentNode?.Name == "Protocol").ToList();
            if (settingNodes.Count != 0)
            {
                return AdoptIaNameSpace(settingNodes.FirstOrDefault());

            }
            else
            {
                var settings = AdoptIaNameSpace(XmlHelper.CreateDocument("Settings").DocumentElement);

                var sessionSettings = sessionSetup.GetElementsByTagName("Protocol").Cast<XmlElement>().Where(n => n.ParentNode?.Name == "Protocol").ToList().FirstOrDefault();
                if (sessionSettings == null) return settings;

                foreach (XmlElement subSettings in sessionSettings.ChildNodes)
                {
                    if (subSettings.Name == "GUID" || subSettings.Name == "NAME" || subSettings.Name == "Test")
                    {
                        continue;
                    }

                    if (settings.OwnerDocument != null)
                    {
                        settings.AppendChild(settings.OwnerDocument.ImportNode(subSettings, true));
                    }
                }

                return settings;

            }
        }

        /// <summary>
        /// Collects Settings elements under Test under Protocol. Each one is removed and its
        /// adopted copy is appended; because every element is moved to the end in turn, the final
        /// list keeps the original order.
        /// </summary>
        private static List<XmlElement> GetTestSettings(XmlElement sessionSetup)
        {
            var settingNodes = sessionSetup.GetElementsByTagName("Settings").Cast<XmlElement>()
                .Where(n => n.ParentNode?.Name == "Test" && n.ParentNode.ParentNode?.Name == "Protocol").ToList();

            foreach (var element in settingNodes.ToArray())
            {
                var adoptedElement = AdoptIaNameSpace(element);
                if (adoptedElement == null)
                {
                    continue;
                }

                settingNodes.Remove(element);
                settingNodes.Add(adoptedElement);
            }

            return settingNodes;
        }

        /// <summary>
        /// Returns 1 (shared RecordedData) for tympanometry, the ETF variants and ABRIS, and 0 for
        /// all other ids.
        /// </summary>
        private static int GetSuiteBasedStructure(int id)
        {
            switch (id)
            {
                case TympanometryTestId:
                case Etf3TestId:
                case Etf2TestId:
                case Etf1TestId:
                case Etf1SecondTestId:
                case Etf1ThirdTestId:
                case AbrisTestId:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// The three ETF1 id variants share the key "ETF1", so they read the same settings list.
        /// </summary>
        private static string GetKeyFromTestId(int testId)
        {
            switch (testId)
            {
                case TympanometryTestId:
                    return "TYMPANOMETRY";
                case Etf1TestId:
                case Etf1SecondTestId:
                case Etf1ThirdTestId:
                    return "ETF1";
                case Etf2TestId:
                    return "ETF2";
                case Etf3TestId:
                    return "ETF3";
                case ReflexGrowthTestId:
                    return "REFLEXGROWTH";
                case ReflexDecayTestId:
                    return "REFLEXDECAY";
                case ReflexLatencyTestId:
                    return "REFLEXLATENCY";
                case AbrisTestId:
                    return "ABRIS";
                case DpGramTestId:
                    return "DPGRAM";
                case DpIoTestId:
                    return "DPIO";
                case TeoaeTestId:
                    return "TEOAE";
                default:
                    return "NOT_SUPPORTED";
            }
        }

        /// <summary>
        /// Round-trips the element through XDocument. Every element that is not already in the
        /// fixed uuid default namespace loses its namespace declarations and gets that namespace
        /// declared instead. Descendant names are reduced to local names. The result lives in a new
        /// XmlDocument, so callers must ImportNode it.
        /// </summary>
        private static XmlElement AdoptIaNameSpace(XmlElement element)
        {
            if (element == null)
            {
                return null;
            }

            var dom = XDocument.Parse(element.OuterXml);
            if (dom.Root == null)
            {
                return element;
            }

            foreach (var child in dom.Root.DescendantsAndSelf())
            {
                if (child.GetDefaultNamespace().NamespaceName == @"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab")
                {
                    continue;
                }

                child.Attributes().Where(x => x.IsNamespaceDeclaration).Remove();
                child.Add(new XAttribute("xmlns", @"uuid:ee2fbfd9-47a5-4dc8-a9eb-42d9995802ab"));
            }

            foreach (var descendant in dom.Descendants())
            {
                descendant.Name = descendant.Name.LocalName;
            }

            var document = new XmlDocument();
            document.Load(dom.CreateReader());
            return document.DocumentElement;
        }

        /// <summary>
        /// The first call for a side creates RecordedData and copies every child of the parsed
        /// element. Later calls for the same RecordedData copy only Measured children. In structure
        /// 1 the left side creates the element, and the right side then adds just its Measured
        /// nodes.
        /// </summary>
        private static void CreateRecordedElement(ref XmlElement recordedElementSide, XmlElement dataElementSide, XmlElement dataElement, int structure)
        {
            if (dataElementSide == null)
            {
                return;
            }

            if (recordedElementSide == null)
            {
                switch (structure)
                {
                    case 0:
                        recordedElementSide = XmlHelper.AddElement(dataElement, "RecordedData");
                        break;
                    case 1:
                        recordedElementSide = dataElement.AutoGetElement("RecordedData");
                        break;
                }

                foreach (XmlNode node in dataElementSide.ChildNodes)
                {
                    if (recordedElementSide?.OwnerDocument != null)
                        recordedElementSide.AppendChild(recordedElementSide.OwnerDocument.ImportNode(node, true));
                }
            }
            else
            {
                foreach (XmlNode node in dataElementSide.ChildNodes)
                {
                    if (node.Name == "Measured" && recordedElementSide.OwnerDocument != null)
                        recordedElementSide.AppendChild(recordedElementSide.OwnerDocument.ImportNode(node, true));
                }
            }
        }

        /// <summary>
        /// Looks up the settings for a record by its upper-case key. TEOAE settings are rebuilt as
        /// a new Settings document named TEOAE.
        /// </summary>
        private static XmlElement RetrieveTestSettings(int newTestId, int testCount, Dictionary<string, List<XmlElement>> testSettingsDictionary)
        {
            var key = GetKeyFromTestId(newTestId);
            testSettingsDictionary.TryGetValue(key, out var testSettingsList);

            if (testSettingsList == null)
            {
                return null;
            }

            if (key.ToUpper() == "TEOAE") // weird teoae settings, its protocol settings xml into the test element
            {
                var testSettingsElem = testSettingsList.FirstOrDefault();
                var protocolSettings = testSettingsElem
                    ?.GetElementsByTagName("TestSettings").Cast<XmlElement>()
                    .FirstOrDefault(n => n.ParentNode?.Name == "TEOAE");

                // The rebuilt element holds a Name value and a nested Settings element with the
                // adopted children of TestSettings under TEOAE.
                var testSettingsDocument = AdoptIaNameSpace(XmlHelper.CreateDocument("Settings").DocumentElement);
                testSettingsDocument.WriteValue("Name", "TEOAE");
                var settings = testSettingsDocument.AddElement("Settings");

                if (protocolSettings != null)
                {
                    foreach (XmlElement subSettings in protocolSettings)
                    {
                        settings.AppendChild(
                            settings.OwnerDocument?.ImportNode(AdoptIaNameSpace(subSettings), true));
                    }
                }

                testSettingsList = new List<XmlElement> { testSettingsDocument };
            }

            // A testCount past the end of the list falls back to the first entry. With a
            // one-element list and testCount 2, entry 0 is returned.
            return testSettingsList.Count < testCount ? testSettingsList.FirstOrDefault() : testSettingsList[testCount - 1];
        }

        /// <summary>
        /// The call passes the Session Settings element as sessionSettings and the protocol
        /// settings as protocolSettings. It runs once per settings block, so the reflex and ABRIS work
        /// may repeat.
        /// </summary>
        private void AdoptModuleDependentSessionSettings(string key, ref List<XmlElement> testSettings, XmlElement sessionSettings, XmlElement protocolSettings)
        {
            // Only the three reflex keys size and fill the reflex matrix.
            if (key.ToUpper() == "REFLEXGROWTH" ||
                key.ToUpper() == "REFLEXDECAY" ||
                key.ToUpper() == "REFLEXLATENCY")
            {
                // Single throws unless exactly one registered parser id maps to this key.
                reflexMatrixStrategy = (dataParsers.Single(d => GetKeyFromTestId(d.Key) == key.ToUpper()).Value as ReflexParser)?.Strategy;

                // Zeroing the size makes the loop below recompute it. The loop stops at the first
                // block that sets both rows and columns.
                reflexMatrixStrategy.Rows = 0;
                reflexMatrixStrategy.Columns = 0;

                XmlNodeList subReflexes = null;
                var level = 0;
                var levelIncrease = 0;
                foreach (XmlElement elem in testSettings)
                {
                    if (reflexMatrixStrategy.Rows != 0 && reflexMatrixStrategy.Columns != 0)
                    {
                        break;
                    }

                    subReflexes = elem.GetElementsByTagName("SubReflex");

                    // A block counts only when the parent of its SubReflex elements has a name
                    // containing the key.
                    if (subReflexes.Count != 0 && subReflexes[0].ParentNode.Name.ToUpper().Contains(key.ToUpper()))
                    {
                        reflexMatrixStrategy.SubReflexes = subReflexes;
                        reflexMatrixStrategy.Rows = subReflexes.Cast<XmlElement>().Count();

                        if (key.ToUpper() == "REFLEXLATENCY" || key.ToUpper() == "REFLEXDECAY")
                        {
                            reflexMatrixStrategy.Columns = 1;
                            levelIncrease = 0;
                        }
                        else
                        {
                            // Growth columns span the lowest StartLevel to the highest StopLevel.
                            // A start of 80, a stop of 100 and an increase of 5 give (20 / 5) + 1
                            // = 5 columns. A LevelIncrease of 0 throws DivideByZeroException.
                            level = elem.GetElementsByTagName("StartLevel").Cast<XmlElement>()
                                .Where(n => n.ParentNode?.Name == "SubReflex").Select(y => y.InnerText).Select(int.Parse).Min();
                            var lastLevel = elem.GetElementsByTagName("StopLevel").Cast<XmlElement>()
                                .Where(n => n.ParentNode?.Name == "SubReflex").Select(y => y.InnerText).Select(int.Parse).Max();
                            levelIncrease = int.Parse(elem.GetElementsByTagName("LevelIncrease").Cast<XmlElement>()
                                    .FirstOrDefault(n => n.ParentNode?.Name == "ReflexGrowth")
                                    .InnerText);
                            reflexMatrixStrategy.Columns = Math.Abs((lastLevel - level) / levelIncrease + 1);
                        }
                    }
                }

                // An existing matrix is kept, even though Rows and Columns were just recomputed.
                if (reflexMatrixStrategy.ReflexMatrixRef == null || reflexMatrixStrategy.ReflexMatrixRef.Length == 0)
                {
                    reflexMatrixStrategy.ReflexMatrixRef = new Tuple<string, string>[reflexMatrixStrategy.Rows, reflexMatrixStrategy.Columns];

                    for (int r = 0; r < reflexMatrixStrategy.Rows; r++)
                    {
                        string stimulus = subReflexes?[r]?.Cast<XmlElement>()
                            .FirstOrDefault(n => n.Name == "Stimulus")
                            ?.InnerText;

                        // Decay rows each start at their own StartLevel, or at 0 when there is
                        // none.
                        if (key.ToUpper() == "REFLEXDECAY")
                        {
                            var decayStimLvl = subReflexes?[r]?.Cast<XmlElement>()
                                .FirstOrDefault(n => n.Name == "StartLevel")?.InnerText ?? "0";
                            level = int.Parse(decayStimLvl);
                        }

                        // Starting one step below the level makes the first column equal to the
                        // level. A level of 80 with an increase of 5 over 3 columns gives 80, 85
                        // and 90; with an increase of 0 every column holds the level.
                        var referenceLevel = level - levelIncrease;
                        for (int c = 0; c < reflexMatrixStrategy.Columns; c++)
                        {
                            referenceLevel = referenceLevel + levelIncrease;
                            reflexMatrixStrategy.ReflexMatrixRef[r, c] = new Tuple<string, string>(stimulus, referenceLevel.ToString());
                        }
                    }
                }

                // Resets the per-ear column, row and value cursors to -1 before parsing starts.
                reflexMatrixStrategy.LastColValueR = reflexMatrixStrategy.LastColValueL = -1;
                reflexMatrixStrategy.CurrentColumnL = reflexMatrixStrategy.CurrentColumnR = -1;
                reflexMatrixStrategy.CurrentRowR = reflexMatrixStrategy.CurrentRowL = -1;
            }

            // For ABRIS, any existing Settings children are replaced by a rebuilt Settings
            // (Version 1.0) element. It holds a Protocol with the protocol name, an empty guid,
            // Region, the imported protocol settings and a Test element carrying the first test
            // settings block.
            if (key.ToUpper() == "ABRIS")
            {
                foreach (var child in sessionSettings.ChildNodes.Cast<XmlElement>().ToList())
                {
                    if (child.Name == "Settings")
                    {
                        XmlHelper.Remove(child);
                    }
                }

                var settingsElem = sessionSettings.AutoGetElement("Settings");
                settingsElem.WriteAttribute("Version", "1.0");

                var protocolElem = settingsElem.AddElement("Protocol");

                var nameElem = protocolElem.AddElement("ProtocolName");
                protocolElem.WriteValue("ProtocolName", combinedSession.ProtocolName);

                nameElem.WriteAttribute("guid", Guid.Empty);

                protocolElem.WriteValue("Region", "Undefined");

                protocolElem.AppendChild(protocolElem.OwnerDocument.ImportNode(protocolSettings, true));

                var newTestElem = protocolElem.AddElement("Test");
                newTestElem.WriteValue("TestName", combinedSession.ProtocolName);
                newTestElem.AppendChild(newTestElem.OwnerDocument.ImportNode(testSettings.FirstOrDefault(), true));
            }

            if (key.ToUpper() == "TEOAE") // forces pinSpacing in xml
            {
                // Written on the element passed in as sessionSettings, which is the session's
                // Settings element, once for each TEOAE settings block.
                sessionSettings.WriteValue("PinSpacing", 43.06640625);
            }
        }

        #endregion
    }
}
