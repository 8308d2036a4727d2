/*
 * Holds one audiometry session's test results, protocol, tester name and HTML report, and moves
 * them to and from a database session (ISession). A session made with the tester constructor is
 * current and is filled in memory. A session made from an ISession stays empty until a lazily
 * loaded property calls EnsureLoaded, which runs the private Load to parse the stored settings XML
 * and each stored test's XML into the TestDataSet. SaveToISession does the reverse: it writes one
 * settings document into the ISession's protocol bytes and one ITest record for each test type
 * that holds data, each tagged with an ear-side code from GetEarsideId. Save then binds the
 * instance to that ISession as a non-current session whose Protocol can no longer be set.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System.IO;
using ZALNERO.Common.XmlTools;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware.DeviceSync;
using ZALNERO.AUD.SettingsData;
using ZALNERO.AUD.AUDCommon;
using System.Drawing;

namespace ZALNERO.AUD.AUDData {
    /// <summary>
    /// Storing the actual test data, settings and assoshiated report in a session.
    /// </summary>
    public class Session: ICloneable {

        /// <summary>
        /// Delegate for ReportHasChanged event
        /// </summary>
        public event DataChangedDelegate ReportHasChanged;

        // Summary:
        //  To hold the test data for this session.
        private TestDataSet testDataSet = new TestDataSet();
        //  Summary:
        //  Test protocol used for this session.
        private Protocol protocol;
        // Summary:
        //  Date an time the session was made.
        private DateTime createTime;
        // Summary:
        //  Unique GUID genereated when session created, Note: Needs setting when session loaded from database.
        private System.Guid guid = System.Guid.Empty;
        //  Summary:
        //  Report stored in a string. The report is stored as an HTML-document.
        private string report = String.Empty;
        //  Summary:
        //  The name of the tester.
        private string tester = String.Empty;
        /// <summary>
        /// The ID of the alienModule that this session was made with.
        /// </summary>
        private int alienModuleId = 0;

        /// <summary>
        /// Overrides the ZALNERO-business logic related to the session color. Internally used mostly by Add-ons.
        /// If this value is Color.Transparent, affected Session graphics are rendered normally using ZALNERO logic.
        /// </summary>
        private Color overrideColor = Color.Transparent;
        //  Summary:
        //  Indicates weather this session belongs to a test that has not yet been saved to the database.
        private bool isCurrent = false;

        // Inidicat weather the objects private members are initalized or not.
        private bool dataInitalized = false;

        /// <summary>
        /// Holds the databasesession
        /// Only used to enable lazy loading of data
        /// </summary>
        private ISession dbSession;

        #region startup

        /// <summary>
        /// Create a new current session
        /// </summary>
        /// <param name="iTester">The name of the tester</param>
        public Session(string iTester, bool emptyTester) {
            // A fresh current session takes the clock time now and a newly generated Guid, and
            // needs nothing from the database.
            tester = iTester;
            isCurrent = true;
            createTime = DateTime.Now;
            guid = System.Guid.NewGuid();
            // Setting this flag makes EnsureLoaded do nothing for this instance, which matters
            // because Load throws for any session whose isCurrent is true.
            dataInitalized = true;
        }

        /// <summary>
        /// Use when you know you want to save to the database soon.
        /// </summary>
        /// <param name="session">A new session</param>
        public Session(ISession session) {
            // A null ISession leaves every field at its default, including an empty Guid and a
            // null dbSession.
            if(session == null) return;
            isCurrent = false;
            // dataInitalized stays false, so the first access to a lazily loaded property parses
            // this ISession through Load. Until then only CreateDateTime, Guid, OverrideColor,
            // IsCurrentSession, DbSession and ToString can be used without loading.
            dbSession = session;
            createTime = session.CreateDate;
            report = "";
            // This generated Guid is replaced during Load if the stored settings contain a Guid
            // element.
            guid = System.Guid.NewGuid();
        }
	
        #endregion startup
	
        #region properties

		/// <summary>
		/// ID that identifies wich LMD or similar that the session was made with.
		/// </summary>
		public int AlienModuleID {
			set {
				// The stored session is loaded before the new value is assigned, so a later lazy
				// load cannot overwrite a value set here. The same order is used by the other
				// lazily loaded setters.
				EnsureLoaded();
				alienModuleId = value;
			}
            get {
                EnsureLoaded();
                return alienModuleId;
            }
		}

        /// <summary>
        /// Date and time the session was created.
        /// </summary>
        public DateTime CreateDateTime {
            // Not lazily loaded: the ISession constructor already copies CreateDate, and both Save
            // and Load refresh it from the ISession.
            get { return createTime; }
        }

        /// <summary>
        /// Sets and gets the value used by modules if they wish to alter the default ZALNERO business logic
        /// related to the session color.
        /// </summary>
        public Color OverrideColor {
            set { overrideColor = value; }
            get { return overrideColor; }
        }

        // Summary:
        //  Gurantee the uniqness of the session. Used for recognising the session.
        public System.Guid Guid {
            // Neither accessor triggers loading, so before the first load this returns the
            // constructor's generated Guid rather than the stored one.
            get { return guid; }
            set { this.guid = value; }
        }

        // Summary:
        //  Name of the tester
        public string Tester {
            set {
                EnsureLoaded();
                tester = value;
            }
            get {
                EnsureLoaded();
                return tester;
            }
        }

        /// <summary>
        /// Test protocol. Indicating what tests are included in this session
        /// and their stimulus settings.
        /// </summary>
        public Protocol Protocol {
            set {
                EnsureLoaded();
                // Sessions that were loaded from or saved to the database have isCurrent false, so
                // their protocol cannot be replaced. For those sessions the check runs after
                // EnsureLoaded has already filled protocol from the stored settings.
                if(!isCurrent) throw new InvalidOperationException("Only the actual session can change the setup.");
                protocol = value;
                //Update testDataSet with correct settings from SetAC and SetBC
                testDataSet.ToneDataSet.SetFletcherFrequencies_AC = protocol.ToneSettings.FletcherFrequencies_AC;
                testDataSet.ToneDataSet.SetFletcherFrequencies_BC = protocol.ToneSettings.FletcherFrequencies_BC;
                testDataSet.BekesyDataSet.SetFletcherFrequencies_AC = protocol.ToneSettings.FletcherFrequencies_AC;
                testDataSet.BekesyDataSet.SetFletcherFrequencies_BC = protocol.ToneSettings.FletcherFrequencies_BC;
            }
            get {
                EnsureLoaded();
                return protocol;
            }
        }

        // returns indication if this session conatins any expored data
        public bool HasData {
            get {
                // Reads through the TestDataSet and Report properties, so calling this on a
                // database session triggers its full load. The result is true when either the test
                // data reports content or the report is non-empty.
                bool retVal = false;
                if(TestDataSet.ContainData) retVal = true;
                if(Report != "") retVal = true;
                return retVal;
            }
        }

        // Summary:
        //  Test data stored in the session.
        public TestDataSet TestDataSet { 
            set {
                EnsureLoaded();
                testDataSet = value;
            }
            get {
                EnsureLoaded();
                return testDataSet;
            }
        }
        
        //  Summary:
        //  The report stored in the sesson.
        public string Report {
            set {
                // The stored session is loaded first, then ReportHasChanged subscribers are
                // notified. The event fires on every assignment, even when the text is unchanged.
                EnsureLoaded();
                report = value;
                if(ReportHasChanged != null) ReportHasChanged();
            }
            get {
                EnsureLoaded();
                return report;
            }
        }

        // Summary:
        //  Is this session in fact an session that belongs to a test not yet carried out?
        //  An instance will only have one current session.
        public bool IsCurrentSession {
            set {
                // Changing this flag neither loads nor clears data. Setting it to true on a loaded
                // database session makes the Protocol setter usable again. On a session that has
                // not been loaded yet, it makes the later Load throw.
                isCurrent = value;
            }
            get {
                return isCurrent;
            }
        }
	
        /// <summary>
        /// Database session to which this Session is associated.
        /// </summary>
        public SELDAVEX.Common.DatabaseInterface.ISession DbSession {
            get { return dbSession; }
	    }
	
        #endregion properties
	
        #region Methods

        /// <summary>
        /// Save this AUD.Session to a database. After this methode is called
        /// this instance can only read the value of this session.
        /// </summary>
        /// <param name="session">The session to save to.</param>
        public void Save(ISession session) {
            // Everything is written, including the protocol settings with no override. The
            // instance then adopts the target as its backing ISession. dataInitalized remains
            // true, so nothing is read back from it.
            EnsureLoaded();
            SaveToISession(session, true, null);
            // From here on the Protocol setter throws, and ToString shows the creation date
            // instead of the current-session text.
            isCurrent = false;
            dbSession = session;
            // The creation time is taken from the ISession rather than kept from the constructor.
            createTime = session.CreateDate;
        }

        /// <summary>
        /// Settings (protocol and device) are optionally stored
        /// </summary>
        public void SaveToISession(ISession session, bool saveSettings, Protocol overrideProtocol) {
            // Loading first ensures the fields read directly below (protocol, tester, testDataSet)
            // hold the stored values when this is a database session.
            EnsureLoaded();

            // The settings document has a Session root holding Report (the HTML report in base64),
            // Guid, Module with a fixed version and the alien module ID, optional Settings, and
            // Tester. Load reads Report, Guid, Tester and the module ID back.
            XmlDocument xmlDoc = XmlHelper.CreateDocument("Session");

            XmlElement root = xmlDoc.DocumentElement;

            XmlElement report = XmlHelper.AddElement(root, "Report");
            report.InnerText = XmlHelper.base64Encode(Report);

            XmlElement guid = XmlHelper.AddElement(root, "Guid");
            guid.InnerText = Guid.ToString();

            XmlElement modul = XmlHelper.AddElement(root, "Module");
            if(modul != null) {
                modul.SetAttribute("Version", "1.0.0");
                modul.SetAttribute("AlienModuleID", Convert.ToString(AlienModuleID));
            }

            // With saveSettings false no Settings element is written at all. overrideProtocol is
            // handed unchanged to the protocol's own XML writer, and Save passes null for it.
            if(saveSettings) {
                XmlElement settings = XmlHelper.AddElement(root, "Settings");
                protocol.GetSettingsAsXml(settings, false, overrideProtocol);
            }

            XmlElement tester = XmlHelper.AddElement(root, "Tester");
            tester.InnerText = this.tester;

            MemoryStream ms = new MemoryStream();
            xmlDoc.Save(ms);
            // The whole settings document is stored as bytes on the ISession's protocol, which is
            // where Load later parses Report, Tester and Guid from.
            session.Protocol.Settings = ms.ToArray();

            //Tone
            xmlDoc = XmlHelper.CreateDocument("Test");
            // One xmlDoc with a Test root is reused for every test type below. Each later block
            // clears the root's children and attributes with RemoveAll before writing. Each block
            // asks the ISession for a new ITest record through GetInstance and sets its name and
            // serialized bytes, and most blocks also set an ear-side code. This first block needs
            // no clear because the document is still fresh.
            if(testDataSet.ToneDataSet.Count > 0) {
                testDataSet.SaveToneData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Tone.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.Tone);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Speech
            if(testDataSet.SpeechDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveSpeechData(xmlDoc);
                //SI (ST_S, MT and MATRIX) also need to be exported as Speech
                if(!testDataSet.HasSRTSpeechData() 
                    && testDataSet.SpeechPerceptionDataSet.UnsavedData()) {
                    // When the speech data has no SRT result, unsaved SIQ data is appended under
                    // the node three levels below the document's first child, so it travels inside
                    // this Speech record.
                    XmlElement xmlOld = (XmlElement) xmlDoc.FirstChild.FirstChild.FirstChild;
                    testDataSet.SaveSIQAsSpeech(xmlOld);
                } else if(!testDataSet.HasSRTSpeechData()
                    && testDataSet.SpeechPerceptionInNoiseDataSet.UnsavedData()) {
                    // The SIN counterpart of the branch above, reached only when the SIQ condition
                    // did not hold.
                    XmlElement xmlOld = (XmlElement)xmlDoc.FirstChild.FirstChild.FirstChild;
                    testDataSet.SaveSINAsSpeech(xmlOld);
                }

                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Speech.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.Speech);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Speech Perception (SIQ)
            //If Speech Perception data (SIQ) are not also included in Speech then save as standalone SIQ
            if(testDataSet.SpeechPerceptionDataSet.UnsavedData() && testDataSet.SpeechDataSet.Count == 0) {
                // With no speech data, unsaved SIQ results still get a Speech record of their own.
                // The record is built on a Data/RecordedData/Settings skeleton, matching what Load
                // searches for: the root's last child, then RecordedData. SIN takes this path only
                // when SIQ does not.
                xmlDoc.DocumentElement.RemoveAll();

                XmlElement xmlData = XmlHelper.AddElement(
                                         XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"),
                                         "RecordedData");

                XmlHelper.AddElement(xmlData, "Settings");

                testDataSet.SaveSIQAsSpeech(xmlData);

                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Speech.ToString();
                //Speech perception always back/front or right/left
                test.EarSideId = GetEarsideId(testDataSet, TestType.SpeechPerception);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            } else if (testDataSet.SpeechPerceptionInNoiseDataSet.UnsavedData() && testDataSet.SpeechDataSet.Count == 0) {
                // The SIN version of the standalone Speech record. Its ear-side code is computed
                // from the SIN data set.
                xmlDoc.DocumentElement.RemoveAll();

                XmlElement xmlData = XmlHelper.AddElement(
                                         XmlHelper.AddElement(xmlDoc.DocumentElement, "Data"),
                                         "RecordedData");

                XmlHelper.AddElement(xmlData, "Settings");

                testDataSet.SaveSINAsSpeech(xmlData);

                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Speech.ToString();
                //Speech perception always back/front or right/left
                test.EarSideId = GetEarsideId(testDataSet, TestType.SpeechPerceptionInNoise);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            
            //MLD
            if(testDataSet.MLDDataSet.Count > 0) {
                // GetEarsideId marks both ears for any MLD entry, so an MLD record with data gets
                // code 4.
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveMLDData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.MLD.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.MLD);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Fowler-Stenger (SISI)
            if(testDataSet.SisiDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveSISIData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Sisi.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.Sisi);
                
                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }
            
            //Weber
            if(testDataSet.WeberDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveWeberData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.Weber.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.Weber);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //QuickSin
            if(testDataSet.QuickSinDataList.Count > 0 &&
                testDataSet.HasQuickSinData()) {

                // QuickSin, like VDB below, needs both a non-empty list and the data set's own
                // HasQuickSinData check before a record is written.
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveQuickSinData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.QuickSin.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.QuickSin);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //VDB
            if(testDataSet.VDBExpressDataList.Count > 0 &&
               testDataSet.HasVDBExpressData()) {

                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveVDBData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.VDB.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.VDB);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Hoeretech/Oldenburger
            if(testDataSet.HoertechOldenburgerDataSet.DataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveHoertechOldenburgerData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.HOLMatrix.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.HOLMatrix);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }


            //HughsonWestlake            
            if(testDataSet.HughsonWestlakeDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveHughsonWestlake(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                // Load maps the AutoData name, like Bekesy and HughsonWestlake, to the single
                // LoadHughsonWestlakeAndBekesy loader.
                test.Name = "AutoData"; //This is AutoData for compability with older ZALNERO
                test.EarSideId = GetEarsideId(testDataSet, TestType.HughsonWestlake);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            // ToneDecay		
            if(testDataSet.ToneDecayData.GetList().Count > 0) {
                // Tone decay points use Int32.MinValue for an ear without a value, and
                // GetEarsideId relies on that to pick the ear code.
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveToneDecayData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.ToneDecay.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.ToneDecay);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Tinnitus
            if (testDataSet.TinnitusData.HasData()) {
                // Any tinnitus data counts as both ears, giving code 4.
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveTinnitusData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.MatchTinnitusFrequency.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.MatchTinnitusFrequency);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }
  
            //Bekesy
            if(testDataSet.BekesyDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveBekesy(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                // Bekesy shares the AutoData name with Hughson-Westlake, so a session holding both
                // writes two AutoData records, and Load passes each of them to the same loader.
                test.Name = "AutoData"; //This is AutoData for compability with older ZALNERO
                test.EarSideId = GetEarsideId(testDataSet,TestType.Bekesy);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //ANL
            if(testDataSet.ANLDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveANLData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                // ANL records, like the AMTAS records below, are not given an EarSideId here.
                test.Name = TestType.ANL.ToString();

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //AMTAS
            if (testDataSet.AMTASDataSet.Count > 0) {
                xmlDoc.DocumentElement.RemoveAll();
                testDataSet.SaveAMTASData(xmlDoc);
                ITest test = session.GetInstance<ITest>();

                // The AMTAS record name comes from GetAsText rather than ToString.
                test.Name = TestType.IaAmtas.GetAsText();

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }

            //Speech Perception (SIQ)
            if(testDataSet.SpeechPerceptionDataSet.UnsavedData()) {
                // SIQ is also written as its own SpeechPerception record whenever it has unsaved
                // data, whether or not it was already folded into a Speech record above.
                xmlDoc.DocumentElement.RemoveAll();

                testDataSet.SaveSpeechPerceptionData(xmlDoc);

                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.SpeechPerception.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.SpeechPerception);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }
            //Speech Perception In Noise (SIN)
            if(testDataSet.SpeechPerceptionInNoiseDataSet.UnsavedData()) {
                // The same applies to SIN: it gets its own record on top of any Speech record that
                // already carries it.
                xmlDoc.DocumentElement.RemoveAll();

                testDataSet.SaveSpeechPerceptionInNoiseData(xmlDoc);

                ITest test = session.GetInstance<ITest>();

                test.Name = TestType.SpeechPerceptionInNoise.ToString();
                test.EarSideId = GetEarsideId(testDataSet, TestType.SpeechPerceptionInNoise);

                MemoryStream memStr = new MemoryStream();
                xmlDoc.Save(memStr);
                test.Data = memStr.ToArray();
            }
        }

        /// <summary>
        /// Used to enable lazy loading of data
        /// </summary>
        /// <param name="xmlSession"></param>
        public void Load(IXmlSession xmlSession) {

        }

        //Used to show a string representation of this Session in UI (Databrowser)
        public override string ToString() {
            // A non-current session is labelled with its creation date and time in short format,
            // separated by a space. Only CreateDateTime is read, so this does not trigger loading.
            if(!isCurrent) {
                return CreateDateTime.ToShortDateString() + " " + CreateDateTime.ToShortTimeString();
            }
            // Current sessions show a fixed resource text instead of a date.
            return AUDCommon.Properties.Resources.textCurrentSession;
        }
        #endregion Methods

        #region ICloneable Members

        public virtual object Clone() {
            // This is a shallow copy. The clone shares the TestDataSet, Protocol and ISession
            // objects with the original, and also the ReportHasChanged subscribers, so data
            // changed through one instance is seen by the other.
            return this.MemberwiseClone();
        }

        #endregion

        #region Private methods

        private void EnsureLoaded() {
            // Load runs at most once per instance, because it sets dataInitalized before doing any
            // work. Current sessions never reach Load, since their constructor sets the flag.
            if(!dataInitalized) Load(dbSession);
        }
        private void Load(ISession session) {
            // Load is only valid for a non-current session that has not been loaded yet.
            // EnsureLoaded respects both conditions by checking the flag first.
            if(isCurrent) throw new InvalidOperationException("Cannot load data to an actual session");

            if(dataInitalized) throw new InvalidOperationException("Data already loaded");

            // The flag is set before any parsing because the AlienModuleID setter below calls
            // EnsureLoaded. If the flag were still false, that call would start a second, nested
            // Load of the same session. If parsing fails after this point, the flag stays set and
            // later accesses do not retry.
            dataInitalized = true;

            //Load settings from this session.            
            XmlDocument xmlSettingsDoc = new XmlDocument();
            // Parses the settings bytes that SaveToISession or the MCD Save hook stored on the
            // ISession's protocol.
            MemoryStream msXmlSettingsDoc = new MemoryStream(session.Protocol.Settings);
            xmlSettingsDoc.Load(msXmlSettingsDoc);
            XmlElement xmlSettingsRoot = xmlSettingsDoc.DocumentElement;

            createTime = session.CreateDate;

            if(((IPropertyCollection)session).PropertyExists("AlienModuleID")) {
                // A property that exists but holds null yields 0. A non-null value must be a boxed
                // int for the cast to succeed.
                AlienModuleID = ((IPropertyCollection)session)["AlienModuleID"] != null ? (int) ((IPropertyCollection)session)["AlienModuleID"] : 0;
            }

            IEnumerable<ITest> sessionTests = session.Tests;

            protocol = new Protocol();
            // LoadSettings rebuilds the protocol from the ISession, and its return value replaces
            // the empty instance. The protocol must be in place before the test loop, because the
            // Tone and Speech cases read from it.
            protocol = protocol.LoadSettings(session);
            
            isCurrent = false;            
            // The settings must contain a Report element. Tester and Guid are optional and keep
            // their constructor values when absent.
            string reportUrlEncoded = XmlHelper.SelectSingleNode(xmlSettingsRoot, "Report").InnerText;
            
            if(XmlHelper.SelectSingleNode(xmlSettingsRoot, "Tester") != null) {
                tester = XmlHelper.SelectSingleNode(xmlSettingsRoot, "Tester").InnerText;
            }
            if(XmlHelper.SelectSingleNode(xmlSettingsRoot, "Guid") != null) {
                // The stored Guid replaces the constructor's generated one, and its text must be
                // in a format the Guid constructor accepts.
                guid = new Guid(XmlHelper.SelectSingleNode(xmlSettingsRoot, "Guid").InnerText);
            }

            // An empty Report element leaves the report as the empty string set by the
            // constructor.
            if(reportUrlEncoded != String.Empty) {
                this.report = XmlHelper.Base64Decode(reportUrlEncoded);
            }
            // Each stored test holds one XML document. Its results sit in a RecordedData element
            // under the root's last child, the same layout written for the standalone speech
            // perception records.
            foreach(ITest test in sessionTests) {
                XmlDocument xmlDoc = new XmlDocument();
                MemoryStream memStr = new MemoryStream(test.Data);
                xmlDoc.Load(memStr);
                XmlNode root = xmlDoc.DocumentElement.LastChild;
                string testName = test.Name;

                XmlElement xmlRecorded = XmlHelper.SelectSingleNode(
                                             (XmlElement)root,
                                             "RecordedData");

                // Tests without RecordedData or without a name are skipped. Names not listed in
                // the switch are ignored, so an unknown test type does not stop the rest of the
                // load.
                if(xmlRecorded != null && testName != null) {
                    switch(testName) {
                        case "Tone":
                            testDataSet.LoadToneData(xmlRecorded);

                            // Assign the fletcher frequencies from the currently loaded settings into the testdataset of the loaded session.
                            testDataSet.ToneDataSet.SetFletcherFrequencies_AC = protocol.ToneSettings.FletcherFrequencies_AC;
                            testDataSet.ToneDataSet.SetFletcherFrequencies_BC = protocol.ToneSettings.FletcherFrequencies_BC;
                            break;
                        case "Speech":
                            testDataSet.LoadSpeechData(xmlRecorded);
                            // Device settings stored with the speech results override the speech
                            // settings of the protocol loaded just above.
                            if(XmlHelper.SelectSingleNode(xmlRecorded, "SettingsFromDevice") != null) {
                                protocol.SpeechSettings.LoadSettingsFromDevice(XmlHelper.SelectSingleNode(xmlRecorded, "SettingsFromDevice"));                                
                            }
                            break;
                        case "MLD":
                            testDataSet.LoadMLDData(xmlRecorded);
                            break;
                        case "SISI":
                            testDataSet.LoadSISIData(xmlRecorded);
                            break;
                        case "Weber":
                            testDataSet.LoadWeberData(xmlRecorded);
                            break;
                        case "QuickSin":
                        // Both spellings of the QuickSin name lead to the same loader.
                        case "QuickSIN":
                            testDataSet.LoadQuickSinData(xmlRecorded);
                            break;
                        case "VDBExpress":
                            testDataSet.LoadVDBExpressData(xmlRecorded);
                            break;
                        case "HoertechOldenburger":
                            testDataSet.LoadHoertechOldenburgerData(xmlRecorded);
                            break;
                        case "AutoData": //AutoData for compability with older ZALNERO
                        case "Bekesy":
                        case "HughsonWestlake":
                            testDataSet.LoadHughsonWestlakeAndBekesy(xmlRecorded);
                            break;
                        case "ToneDecay":
                            testDataSet.LoadToneDecayData(xmlRecorded);
                            break;
                        case "Tinnitus":
                            testDataSet.LoadTinnitusData(xmlRecorded);
                            break;
                        case "ANL":
                            testDataSet.LoadANLData(xmlRecorded);
                            break;
                        case "SIQ":
                            testDataSet.LoadSpeechPerceptionData(xmlRecorded);
                            break;
                        case "SIN":
                            testDataSet.LoadSpeechPerceptionInNoiseData(xmlRecorded);
                            break;
                        case "ZALNERO-AMTAS":
                            testDataSet.LoadAMTASData(xmlRecorded);
                            break;
                            
                    }
                }
            }
        }

        /// <summary>
        /// Get the EarsideId for a test based on TestType. If it's for example a
        /// Speech test we need to get all the speech data and see if any of them are
        /// back or front.
        /// </summary>
        /// <param name="testDataSingle"></param>
        /// <param name="testType"></param>
        private static int GetEarsideId(TestDataSet testDataSingle, TestType testType) {
            // Records whether any entry of the chosen data set involves the left and/or the right
            // ear, with LeftAndRight counting for both. It then maps the pair to a code: both ears
            // give 4, left only 3, right only 2, and neither gives 1, including an empty set or a
            // test type with no case here. Example: tone entries Left and Right give 4, while a
            // single Right entry gives 2.
            bool hasRight = false;
            bool hasLeft = false;

            switch(testType) {
                case TestType.Tone:
                    foreach(ToneData data in testDataSingle.ToneDataSet) {
                        if(data.Earside == EarSide.Left || data.Earside == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.Earside == EarSide.Right || data.Earside == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.Speech:
                    foreach(SpeechData data in testDataSingle.SpeechDataSet) {
                        if(data.EarSide == EarSide.Left || data.EarSide == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.EarSide == EarSide.Right || data.EarSide == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.MLD:
                    //MLD is always both since it's binaural...
                    foreach(MLDData data in testDataSingle.MLDDataSet) {
                        // Any MLD entry marks both ears, but an empty MLD set leaves both false
                        // and yields code 1.
                        hasLeft = true;
                        hasRight = true;
                    }
                    break;
                case TestType.Sisi:
                    foreach(SisiData data in testDataSingle.SisiDataSet) {
                        if(data.EarSide == EarSide.Left || data.EarSide == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.EarSide == EarSide.Right || data.EarSide == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.Weber:
                    foreach(WeberData data in testDataSingle.WeberDataSet) {
                        if(data.Earside == EarSide.Left || data.Earside == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.Earside == EarSide.Right || data.Earside == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.QuickSin:
                    foreach(QuickSinData data in testDataSingle.QuickSinDataList) {
                        if(data.EarSide == EarSide.Left || data.EarSide == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.EarSide == EarSide.Right || data.EarSide == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.VDB:
                    foreach(VDBExpressData data in testDataSingle.VDBExpressDataList) {
                        if(data.EarSide == EarSide.Left || data.EarSide == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.EarSide == EarSide.Right || data.EarSide == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.HOLMatrix:
                    foreach(HoertechOldenburgerData data in testDataSingle.HoertechOldenburgerDataSet.DataSet) {
                        hasLeft = true;
                        hasRight = true;
                    }
                    break;
                case TestType.ToneDecay:
                    foreach(ToneDecayPoint data in testDataSingle.ToneDecayData.GetList()) {
                        // Int32.MinValue marks a missing value on that ear, so a point with only
                        // Right filled sets hasRight alone.
                        if(data.Right != Int32.MinValue)
                            hasRight = true;
                        if(data.Left != Int32.MinValue)
                            hasLeft = true;
                    }
                    break;
                case TestType.MatchTinnitusFrequency:
                    if(testDataSingle.TinnitusData.HasData()) {
                        hasRight = true;
                        hasLeft = true;
                    }
                    break;
                case TestType.Bekesy:
                    foreach(ToneData data in testDataSingle.BekesyDataSet) {
                        if(data.Earside == EarSide.Left || data.Earside == EarSide.LeftAndRight)
                            hasLeft = true;
                        if(data.Earside == EarSide.Right || data.Earside == EarSide.LeftAndRight)
                            hasRight = true;
                    }
                    break;
                case TestType.SpeechPerception:
                    foreach(SpeechPerceptionData spData in testDataSingle.SpeechPerceptionDataSet) {
                        // Perception entries count only if their curve holds at least one point,
                        // so an entry with an empty curve leaves the ear code unaffected.
                        if(spData.Curve.Count > 0) {
                            if(spData.EarSide == EarSide.Left || spData.EarSide == EarSide.LeftAndRight)
                                hasLeft = true;
                            if(spData.EarSide == EarSide.Right || spData.EarSide == EarSide.LeftAndRight)
                                hasRight = true;
                        }
                    }
                    break;

                case TestType.SpeechPerceptionInNoise:
                    foreach(SpeechPerceptionData spData in testDataSingle.SpeechPerceptionInNoiseDataSet) {
                        if(spData.Curve.Count > 0) {
                            if(spData.EarSide == EarSide.Left || spData.EarSide == EarSide.LeftAndRight)
                                hasLeft = true;
                            if(spData.EarSide == EarSide.Right || spData.EarSide == EarSide.LeftAndRight)
                                hasRight = true;
                        }
                    }
                    break;
            }

            //Result
            if(hasRight && hasLeft) {
                return 4;
            } else if(hasLeft) {
                return 3;
            } else if(hasRight) {
                return 2;
            } else {
                return 1;
            }
        }

        /// <summary>
        /// Used to reset events before serilize. If this instance hangs around in current application long time, the objects in the event can
        /// occupy a lot of memory wich can be a problem when copying (serilaizing) them
        /// </summary>
        public void ResetEvents() {
            // Subscribers must attach again after this; setting Report afterwards notifies no one.
            this.ReportHasChanged = null;
            testDataSet.ResetEvets();
        }
        #endregion Private methods

        #region MCD Hooks

        /// <summary>
        /// Writes the session fields into a caller-supplied XML document and stores it on the
        /// destination. Unlike Save(ISession), it writes no test records and does not change
        /// isCurrent, dbSession or createTime.
        /// </summary>
        public void Update(XmlDocument temporaryXmlDoc, ISession destinationISession) {
            Save(temporaryXmlDoc, destinationISession);
        }
        
        /// <summary>
        /// Save the current report, guid, settings and tester into the destination session.
        /// </summary>
        /// <param name="temporaryXmlDoc"></param>
        /// <param name="destinationISession"></param>
        private void Save(XmlDocument temporaryXmlDoc, ISession destinationISession) {
            XmlElement root = temporaryXmlDoc.DocumentElement;

            XmlElement report = XmlHelper.AddElement(root, "Report");
            // Reading the Report property here triggers the lazy load, so the protocol and tester
            // fields read directly afterwards hold stored values. No Module element is written,
            // and the settings are always included, with the session's own protocol passed as the
            // override.
            report.InnerText = XmlHelper.base64Encode(Report);

            XmlElement guid = XmlHelper.AddElement(root, "Guid");
            guid.InnerText = Guid.ToString();
            XmlElement settings = XmlHelper.AddElement(root, "Settings");
            protocol.GetSettingsAsXml(settings, false, protocol);
            XmlElement tester = XmlHelper.AddElement(root, "Tester");
            tester.InnerText = this.tester;

            MemoryStream ms = new MemoryStream();
            temporaryXmlDoc.Save(ms);
            // Replaces the destination's settings bytes with the caller's document, keeping
            // whatever root content the caller supplied plus the elements appended here.
            destinationISession.Protocol.Settings = ms.ToArray();
        }

    	#endregion
    }
}
