using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.FittingPrescription;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.Localization;
using ZALNERO.Common.XmlTools;
using ZALNERO.REM.SettingsData.Annotations;
using ZALNERO.REM.SettingsData.Interfaces;
using REMCommon;
using REMCommon.Properties;

namespace ZALNERO.REM.SettingsData
{
	public class ProtocolSetup : IProtocolSetup
	{
		#region Variables

		#region Members

		private string protocolName = "";

		private TargetSettingsCommon targetSettings;

		private TargetSettingsCommon temporaryTargetSettings;

		private List<IRemTestSetup> listTests = new List<IRemTestSetup>();

		private bool historic;

		private Guid guid = Guid.Empty;

		private string printTemplateID = "";

		private bool useLatestAudiogram;

		private RegionCode market = (RegionCode)(-1);

		private bool isVisible = true;

		private bool temporary;

		private bool displayCombinedScreen;

		private bool useAudiogramForUCL;

		private bool fftCorrectedLevel;

		private bool linearAveraging;

		private bool disableFittingPrescriptions;

		private bool showDeltaValues;

		private EarSide startupEar;

		private IQualityAssuranceSetup qualityAssuranceSetup = new QualityAssuranceSetup();
		#endregion Members

		#endregion Variables

		#region Properties

		#region Protocol setting properties

		/// <summary>
		/// Target settings for the protocol.
		/// </summary>
		public TargetSettingsCommon TargetSettings
		{
			get { return targetSettings; }
			set
			{
				targetSettings = value;
				// Both fields refer to the same object after this. Callers needing a separate
				// temporary target must assign TemporaryTargetSettings afterwards.
				temporaryTargetSettings = value;
				OnPropertyChanged();
			}
		}


		/// <summary>
		/// Temporary fitting settings for the protocol. This is used when the Lock Target button has been
		/// enabled by the user. Temporary settings is reset to open settings when the test is ended.
		/// </summary>
		public TargetSettingsCommon TemporaryTargetSettings
		{
			get { return temporaryTargetSettings; }
			// Assigning here raises no notification and does not mark the protocol temporary.
			set { temporaryTargetSettings = value; }
		}

		/// <summary>
		/// Is the Combined fitting screen shown for this protocol?
		/// </summary>
		public bool DisplayCombinedScreen
		{
			get { return displayCombinedScreen; }
			set
			{
				if (value.Equals(displayCombinedScreen)) return;
				displayCombinedScreen = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Should the audiogram be considered for UCL limits?
		/// </summary>
		public bool UseAudiogramForUCL
		{
			get
			{

				return useAudiogramForUCL;
			}
			set
			{
                if (value.Equals(useAudiogramForUCL)) return;
				useAudiogramForUCL = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Should the FFT corrected level be used for measurements?
		/// </summary>
		public bool FFTCorrectedLevel
		{
			get { return fftCorrectedLevel; }
			set
			{
                if (value.Equals(fftCorrectedLevel)) return;
				fftCorrectedLevel = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Show the fitting tables in linear levels?
		/// </summary>
		public bool LinearAveraging
		{
			get { return linearAveraging; }
			set
			{
                if (value.Equals(linearAveraging)) return;
				linearAveraging = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Use latest audiogram as target when creating a new session
		/// </summary>
		public bool UseLatestAudiogram
		{
			get { return useLatestAudiogram; }
			set
			{
				if (useLatestAudiogram == value) return;
				useLatestAudiogram = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Show delta values for earlier fitting tables (when using a protocol)
		/// </summary>
		public bool ShowDeltaValues
		{
			get { return showDeltaValues; }
			set
			{
                if (value.Equals(showDeltaValues)) return;
				showDeltaValues = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Disable fitting prescriptions, e.g. NAL-NL1.
		/// </summary>
		public bool DisableFittingPrescriptions
		{
			get { return disableFittingPrescriptions; }
			set
			{
				if (disableFittingPrescriptions == value) return;
				disableFittingPrescriptions = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Which ear should be active in the beginning of every test when running the protocol in dual screen.
		/// </summary>
		public EarSide StartupEar
		{
			get { return startupEar; }
			set
			{
				if (startupEar == value) return;
				startupEar = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Returns true if the protocol is empty or it only contains Openfit.
		/// </summary>
		public bool EmptyOrOnlyOpenfit
		{
			get
			{
				if (listTests.Count == 0) return true;
				// A protocol with only Openfit counts as empty; Openfit with any other test does
				// not.
				if (listTests.Count == 1 && listTests[0].TestType == REMTestType.REMOpenfit) return true;
				return false;
			}
		}
		#endregion Protocol setting properties

		/// <summary>
		/// List containing the tests.
		/// </summary>
		public List<IRemTestSetup> Tests
		{
			get { return listTests; }
			set
			{
				// Handlers are moved from the old list to the new one. This way only the current
				// tests can mark the protocol temporary.
				if(listTests != null) foreach(var testSetup in listTests) testSetup.PropertyChanged -= TestSetupPropertyChanged;
				listTests = value;
				foreach(var testSetup in listTests) testSetup.PropertyChanged += TestSetupPropertyChanged;
			}
		}

		private void TestSetupPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a test entering temporary mode is passed up to the protocol. A test leaving it
			// never clears the protocol's flag.
			if (e.PropertyName == "TemporaryMode" && ((IRemTestSetup)sender).TemporaryMode)
				Temporary = true;
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Gets the test on a particular index in listTests
		/// </summary>
		/// <param name="listIndex"></param>
		/// <returns></returns>
		public IRemTestSetup GetTest(int listIndex)
		{
			// listIndex must not be negative. An index past the end returns null.
			if (Tests != null && Tests.Count > listIndex)
			{
				return Tests[listIndex];
			}

			return null;
		}

		/// <summary>
		/// Gets the first test with a particular test type in listTests.
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public IRemTestSetup GetTest(REMTestType type)
		{
			foreach (var test in Tests)
			{
				if (test.TestType == type)
				{
					return test;
				}
			}
			return null;
		}

		/// <summary>
		/// Adds a test with the specified test type to the list of tests.
		/// </summary>
		/// <param name="testType">Type of test to add</param>
		/// <param name="name"></param>
		public void AddNewTest(REMTestType testType, string name)
		{
			// If dual screen, remove I/O
			TestSetupInputOutput inputOutput = null;
			// In dual screen the I/O test must stay last. A trailing I/O test is taken out here
			// and put back after the new test.
			if (GeneralSettings.Instance.RunAsDualScreen && Tests.Count > 0 && Tests[Tests.Count - 1].TestType == REMTestType.REMInputOutput)
			{
				inputOutput = (TestSetupInputOutput)Tests[Tests.Count - 1];
				Tests.Remove(inputOutput);
			}

			IRemTestSetup newTest = null;
			switch (testType)
			{
				case REMTestType.REMOpenfit:
					newTest = new TestSetupCommon(REMTestType.REMOpenfit);
					newTest.RecordingMethod = GeneralSettings.Instance.MaximumSweepResolution;
					break;
				case REMTestType.REMAbsoluteThreshold:
					newTest = new TestSetupCommon(REMTestType.REMAbsoluteThreshold);
					break;
				case REMTestType.REMMaxLimitMeasurement:
					// An absolute threshold test must already be in the list. The loop keeps going
					// while none is found, so without one Tests[i] throws. If there are several,
					// the last one supplies the frequency range, stimulus, preconditioning and
					// recording method.
					int gIdx = -1;
					for (int i = 0; gIdx == -1 || i < Tests.Count; i++)
					{
						if (Tests[i].TestType == REMTestType.REMAbsoluteThreshold)
						{
							gIdx = i;
						}
					}
					newTest = new TestSetupCommon(REMTestType.REMMaxLimitMeasurement)
							  {
								  StartFreq = ((TestSetupCommon)Tests[gIdx]).StartFreq,
								  StopFreq = ((TestSetupCommon)Tests[gIdx]).StopFreq,
								  StimulusType = Tests[gIdx].StimulusType,
								  Preconditioning = Tests[gIdx].Preconditioning,
								  RecordingMethod = Tests[gIdx].RecordingMethod
							  };
					break;
				case REMTestType.REMRECDTest:
					newTest = new TestSetupRECD(REMTestType.REMRECDTest);
					newTest.RecordingMethod = GeneralSettings.Instance.MaximumSweepResolution;
					break;
				case REMTestType.REMInputOutput:
					newTest = new TestSetupInputOutput(REMTestType.REMInputOutput);
					break;
				case REMTestType.REMWideBandTympanometry:
					newTest = new TestSetupCommon(REMTestType.REMWideBandTympanometry);
					break;
				case REMTestType.REMNoiseReduction:
					newTest = new TestSetupCommon(REMTestType.REMNoiseReduction);
					break;
				case REMTestType.REMRETSPLTest:
					newTest = new TestSetupREHAT(REMTestType.REMRETSPLTest);
					break;
				case REMTestType.REMInsertGainTest:
					newTest = new TestSetupCommon(REMTestType.REMInsertGainTest);
					break;
				case REMTestType.REMVentTest:
					newTest = new TestSetupCommon(REMTestType.REMVentTest);
					break;
				case REMTestType.REMOutputPressure:
					newTest = new TestSetupCommon(REMTestType.REMOutputPressure);
					break;
				case REMTestType.REMResponseGainInputOutput:
					newTest = new TestSetupResponseGainInputOutput();
					break;
				case REMTestType.REMSpeechMap:
					newTest = new TestSetupSpeechMap(REMTestType.REMSpeechMap);
					break;
				case REMTestType.REMDirectionality:
					newTest = new TestSetupDirectionality(REMTestType.REMDirectionality);
					break;
				case REMTestType.REMVisibleSpeech:
					newTest = new TestSetupVisibleSpeech(REMTestType.REMVisibleSpeech);
					break;
				case REMTestType.REMPause:
					newTest = new TestSetupPause(REMTestType.REMPause);
					break;
			}

			if (newTest == null)
				return;

			newTest.TestName = name;

			Tests.Add(newTest);

			if (inputOutput != null)
			{
				Tests.Add(inputOutput);
			}

			if (AvailableTestsChanged != null)
			{
				AvailableTestsChanged(Tests);
			}
			Temporary = true;
		}

		/// <summary>
		/// Adds a test to the list of tests.
		/// </summary>
		/// <param name="test">Test to add</param>
		public void AddNewTest(IRemTestSetup test)
		{
			// Unlike the typed overload, this raises no AvailableTestsChanged event and does not
			// mark the protocol temporary.
			Tests.Add(test);
		}

		/// <summary>
		/// Removes the test from the list of tests.
		/// </summary>
		/// <param name="test"></param>
		public void RemoveTest(IRemTestSetup test)
		{
			// The change event is raised and the protocol marked temporary even when the test was
			// not in the list.
			Tests.Remove(test);
			if (AvailableTestsChanged != null)
			{
				AvailableTestsChanged(Tests);
			}
			Temporary = true;
		}

		/// <summary>
		/// Updates a test in a particular entry in listTests
		/// </summary>
		/// <param name="listIndex"></param>
		/// <param name="test"></param>
		public bool UpdateTest(int listIndex, IRemTestSetup test)
		{
			if (Tests != null && Tests.Count > listIndex)
			{
				Tests[listIndex] = test;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Adds the tests to the list of tests from a protocol XML structure.
		/// </summary>
		public IProtocolSetup LoadSettings(XmlElement parent, bool includeNameElement, bool isImport, bool isCopyFrom)
		{
			if (includeNameElement)
			{
				Name = XmlHelper.SelectSingleNode(parent, "ProtocolName").InnerText;
				Guid = new Guid(XmlHelper.SelectSingleNode(parent, "ProtocolName").GetAttribute("guid"));
			}

			// Only session loads set this flag. Insert gain, vent and output pressure tests are
			// read only from stored sessions and are dropped from protocol XML.
			historic = false;

			DisplayCombinedScreen = XmlHelper.ReadValue<bool>(parent, "Settings/DisplayCombinedScreen");
			UseAudiogramForUCL = XmlHelper.ReadValue<bool>(parent, "Settings/UCLAudiogram");
			FFTCorrectedLevel = XmlHelper.ReadValue<bool>(parent, "Settings/FFTCorrection");
			ShowDeltaValues = XmlHelper.ReadValue<bool>(parent, "Settings/ShowDeltaValues");

			if (XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID") != null)
			{
				PrintTemplateID = XmlHelper.SelectSingleNode(parent, "Settings/PrintTemplateID").InnerText;
			}

			var defaultFittingPrescription = XmlHelper.SelectSingleNode(parent, "Settings/DefaultFittingPrescription");
			// The name of the first child element selects the prescription type. A name that is
			// not a FittingPrescriptionType makes Enum.Parse throw.
			FittingPrescriptionType typeOfTarget = (FittingPrescriptionType)System.Enum.Parse(typeof(FittingPrescriptionType), defaultFittingPrescription.FirstChild.Name);
			if (typeOfTarget == FittingPrescriptionType.DSLMio)
				targetSettings = new TargetSettingsDSLmio();
			else if (typeOfTarget == FittingPrescriptionType.NAL_NL1)
				targetSettings = new TargetSettimgsNAL_NL1();
			else if (typeOfTarget == FittingPrescriptionType.NAL_NL2)
				targetSettings = new TargetSettingsNAL_NL2();
			else
				targetSettings = new TargetSettingsCommon(typeOfTarget);
			TargetSettings.LoadSettings(defaultFittingPrescription);
			// The temporary target starts as an independent copy, so locking the target cannot
			// change the saved one.
			temporaryTargetSettings = (TargetSettingsCommon)targetSettings.Clone();

			// The ReadOnly element must be present, or this line throws. It is read before the
			// tests so that each loaded test can be marked Readonly. The flag is only ever set
			// here, never cleared.
			if (bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/ReadOnly").InnerText))
			{
				ReadOnly = true;
			}

			// If the element is missing or false, the current value is kept rather than reset.
			if (XmlHelper.SelectSingleNode(parent, "Settings/UseLatestAudiogram") != null &&
				bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/UseLatestAudiogram").InnerText))
			{
				UseLatestAudiogram = true;
			}

			if (XmlHelper.SelectSingleNode(parent, "Settings/DisableFittingPrescriptions") != null &&
				bool.Parse(XmlHelper.SelectSingleNode(parent, "Settings/DisableFittingPrescriptions").InnerText))
			{
				DisableFittingPrescriptions = true;
			}

			var earSideEnum = EarSide.Left;
			if (XmlHelper.SelectSingleNode(parent, "Settings/StartupEar") != null)
				earSideEnum = (EarSide) Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(parent, "Settings/StartupEar").InnerText);
			// StartupEar defaults to Left when absent. It is written to the field directly, so
			// loading it neither notifies nor marks the protocol temporary.
			startupEar = earSideEnum;

			// Make a list of nodes in the protocol
			var protocolNodes = XmlHelper.SelectNodes(parent, "Test/Settings/TypeSettings/*");
			if (isCopyFrom)
			{
				// With the same number of tests, the existing test objects are reloaded in place,
				// matched by position. This assumes the source lists the same tests in the same
				// order. Any change in count rebuilds the list from scratch.
				if (protocolNodes.Count != listTests.Count)
				{
					listTests.Clear();
					foreach (XmlNode testElement in protocolNodes)
					{
						REMTestType testType = (REMTestType)System.Enum.Parse(typeof(REMTestType), testElement.Name, false);
						AddNewTestFromXML((XmlElement)testElement, testType, isImport);
					}
				}
				else
				{
					int listIdx = 0;
					foreach (XmlNode testElement in protocolNodes)
					{
						listTests[listIdx].LoadSettings((XmlElement)testElement, false);
						listIdx++;
					}
				}
			}
			else
			{
				listTests.Clear();
				foreach (XmlNode testElement in protocolNodes)
				{
					REMTestType testType = (REMTestType)System.Enum.Parse(typeof(REMTestType), testElement.Name, false);
					AddNewTestFromXML((XmlElement)testElement, testType, isImport);
				}
			}

			// A read-only protocol with no tests, or only Openfit, is hidden from protocol
			// selection.
			if (ReadOnly && EmptyOrOnlyOpenfit)
			{
				Visible = false;
			}

			// Runs after the tests are loaded, so the I/O test ends up last whatever order the XML
			// had.
			if (GeneralSettings.Instance.RunAsDualScreen)
			{
				ReOrganizeWithIOLast();
			}

			// Load QualityAssurance settings
			QualityAssuranceSetup.LoadSettings(XmlHelper.SelectSingleNode(parent, "Settings"));

			// A copy-from keeps the temporary flag set by the setters above. A protocol that
			// differs from its source therefore stays marked as changed.
			if (!isCopyFrom)
				Temporary = false;

			return this;
		}

		private void AddNewTestFromXML(XmlElement testElement, REMTestType testType, bool isImport)
		{
			switch (testType)
			{
				case REMTestType.REMInputOutput:
					{
						TestSetupInputOutput ioTest = new TestSetupInputOutput(testType);
						ioTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							ioTest.Readonly = true;
						}

						AddNewTest(ioTest);
					}
					break;
				case REMTestType.REMResponseGainInputOutput:
					{
						TestSetupResponseGainInputOutput responseGainIOTest = new TestSetupResponseGainInputOutput();
						responseGainIOTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							responseGainIOTest.Readonly = true;
						}

						AddNewTest(responseGainIOTest);
					}
					break;
				case REMTestType.REMPause:
					{
						TestSetupPause pauseTest = new TestSetupPause(testType);
						pauseTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							pauseTest.Readonly = true;
						}

						AddNewTest(pauseTest);
					}
					break;
				case REMTestType.REMRECDTest:
					{
						TestSetupRECD recdTest = new TestSetupRECD(testType);
						recdTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							recdTest.Readonly = true;
						}

						AddNewTest(recdTest);
					}
					break;
				case REMTestType.REMSpeechMap:
					{
						TestSetupSpeechMap speechMapTest = new TestSetupSpeechMap(testType);
						speechMapTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							speechMapTest.Readonly = true;
						}

						AddNewTest(speechMapTest);
					}
					break;
				case REMTestType.REMDirectionality:
					{
						TestSetupDirectionality directionalityTest = new TestSetupDirectionality(testType);
						directionalityTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							directionalityTest.Readonly = true;
						}

						AddNewTest(directionalityTest);
					}
					break;
				case REMTestType.REMVisibleSpeech:
					{
						TestSetupVisibleSpeech visibleSpeech = new TestSetupVisibleSpeech(testType);
						visibleSpeech.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							visibleSpeech.Readonly = true;
						}

						AddNewTest(visibleSpeech);
					}
					break;
				case REMTestType.REMWideBandTympanometry:
				case REMTestType.REMNoiseReduction:
				case REMTestType.REMAbsoluteThreshold:
				case REMTestType.REMMaxLimitMeasurement:
				case REMTestType.REMOpenfit:
					AddCommonTestFromXML(testElement, testType, isImport);
					break;

				case REMTestType.REMRETSPLTest:
					{
						var retsplTest = new TestSetupREHAT(testType);
						retsplTest.LoadSettings(testElement, isImport);

						if (ReadOnly)
						{
							retsplTest.Readonly = true;
						}

						AddNewTest(retsplTest);
					}
					break;

				case REMTestType.REMInsertGainTest:
					// Outside a session load this test type is skipped without error.
					if (historic)
					{
						AddCommonTestFromXML(testElement, testType, isImport);
					}
					break;

				case REMTestType.REMVentTest:
					if (historic)
					{
						AddCommonTestFromXML(testElement, testType, isImport);
					}
					break;

				case REMTestType.REMOutputPressure:
					if (historic)
					{
						AddCommonTestFromXML(testElement, testType, isImport);
					}
					break;
			}
		}

		private void AddCommonTestFromXML(XmlElement testElement, REMTestType testType, bool isImport)
		{
			var test = new TestSetupCommon(testType);
			test.LoadSettings(testElement, isImport);

			if (ReadOnly)
			{
				test.Readonly = true;
			}

			AddNewTest(test);
		}

		/// <summary>
		/// Adds the tests to the list of tests from a protocol XML structure.
		/// </summary>
		public IProtocolSetup LoadSettings(SELDAVEX.Common.DatabaseInterface.ISession theSession)
		{
			// The name is assigned to the field directly, without notification. The guid is not
			// taken from the session.
			protocolName = theSession.Name;

			historic = true;

			XmlDocument analyseResult = new XmlDocument();

			using (MemoryStream memStream = new MemoryStream(theSession.Protocol.Settings))
			{
				analyseResult.Load(memStream);
			}

			XmlElement rootNode = analyseResult.DocumentElement;

			DisplayCombinedScreen = XmlHelper.ReadValue<bool>(rootNode, "Settings/DisplayCombinedScreen");
			UseAudiogramForUCL = XmlHelper.ReadValue<bool>(rootNode, "Settings/UCLAudiogram");
			FFTCorrectedLevel = XmlHelper.ReadValue<bool>(rootNode, "Settings/FFTCorrection");
			ShowDeltaValues = XmlHelper.ReadValue<bool>(rootNode, "Settings/ShowDeltaValues");

			if (XmlHelper.SelectSingleNode(rootNode, "Settings/UseLatestAudiogram") != null)
			{
				// Unlike the exported-file loader, a present value is applied whether true or
				// false.
				UseLatestAudiogram = bool.Parse(XmlHelper.SelectSingleNode(rootNode, "Settings/UseLatestAudiogram").InnerText);
			}

			if (XmlHelper.SelectSingleNode(rootNode, "Settings/PrintTemplateID") != null)
			{
				printTemplateID = XmlHelper.SelectSingleNode(rootNode, "Settings/PrintTemplateID").InnerText;
			}

			if (XmlHelper.SelectSingleNode(rootNode, "Settings/DisableFittingPrescriptions") != null &&
				  bool.Parse(XmlHelper.SelectSingleNode(rootNode, "Settings/DisableFittingPrescriptions").InnerText))
			{
				DisableFittingPrescriptions = true;
			}

			EarSide earSideEnum = EarSide.Left;
			if (XmlHelper.SelectSingleNode(rootNode, "Settings/StartupEar") != null)
				earSideEnum = (EarSide)Enum.Parse(typeof(EarSide),XmlHelper.SelectSingleNode(rootNode, "Settings/StartupEar").InnerText);
			startupEar = earSideEnum;

			var targetNode = XmlHelper.SelectSingleNode(rootNode, "Settings/DefaultFittingPrescription");
			FittingPrescriptionType typeOfTarget = (FittingPrescriptionType)System.Enum.Parse(typeof(FittingPrescriptionType), targetNode.FirstChild.Name);
			if (typeOfTarget == FittingPrescriptionType.DSLMio)
				targetSettings = new TargetSettingsDSLmio();
			else if (typeOfTarget == FittingPrescriptionType.NAL_NL1)
				targetSettings = new TargetSettimgsNAL_NL1();
			else if (typeOfTarget == FittingPrescriptionType.NAL_NL2)
				targetSettings = new TargetSettingsNAL_NL2();
			else
				targetSettings = new TargetSettingsCommon(typeOfTarget);
			TargetSettings.LoadSettings(targetNode);
			temporaryTargetSettings = (TargetSettingsCommon)targetSettings.Clone();

			// Get the test information of the tests used in the session
			listTests.Clear();

			foreach (var test in theSession.Tests)
			{
				// Quality assurance is stored as a session test but is not a protocol test. Its
				// settings are read from the protocol's Settings node below.
				if (test.Name == "QualityAssurance")
					continue;
				analyseResult = new XmlDocument();

				using (MemoryStream memStream = new MemoryStream(test.Data))
				{
					analyseResult.Load(memStream);
				}

				var testNode = analyseResult.DocumentElement;

				// Each test blob is its own XML document. The element under TypeSettings names the
				// test type and holds its settings.
				testNode = XmlHelper.SelectSingleNode(testNode, "Settings/TypeSettings/*");

				REMTestType testType = (REMTestType)System.Enum.Parse(typeof(REMTestType), testNode.Name, false);
				AddNewTestFromXML(testNode, testType, false);
			}

			if (GeneralSettings.Instance.RunAsDualScreen)
			{
				ReOrganizeWithIOLast();
			}

			// Load QualityAssurance settings
			QualityAssuranceSetup.LoadSettings(XmlHelper.SelectSingleNode(rootNode, "Settings"));

			// Loading a session always yields an unchanged protocol, even though the setters above
			// marked it temporary.
			Temporary = false;

			return this;
		}
		
		private void ReOrganizeWithIOLast()
		{

			if (!GeneralSettings.Instance.RunAsDualScreen)
			{
				return;
			}

			List<TestSetup> ioTest = new List<TestSetup>();
			foreach (var test in Tests)
			{
				if (test.TestType == REMTestType.REMInputOutput)
				{
					ioTest.Add((TestSetup)test);
				}
			}

			// There is only one IO test and it is in the last position
			if (ioTest.Count == 1 && ioTest[0] == Tests[Tests.Count - 1])
			{
				return;
			}

			// All I/O tests are removed and only the first is appended back. Duplicates are
			// discarded.
			if (ioTest.Count > 0)
			{
				foreach (TestSetup setup in ioTest)
				{
					Tests.Remove(setup);
				}
				Tests.Add(ioTest[0]);
				return;
			}

			// No IO test at all was found so we'll add one at the end
			TestSetupInputOutput test1 = new TestSetupInputOutput(REMTestType.REMInputOutput);
			test1.TestName = Resources.textInputOutputForDual;
			test1.ColorLeft = Color.Blue.ToArgb();
			test1.ColorRight = Color.Red.ToArgb();

			Tests.Add(test1);

		}

		/// <summary>
		/// Retrieves all settings as an XmlElement.
		/// </summary>
		/// <param name="parent"></param>
		/// <returns></returns>
		public XmlElement GetSettingsAsXml(XmlElement parent)
		{
			XmlHelper.WriteValue(parent, "DisplayCombinedScreen", DisplayCombinedScreen);
			XmlHelper.WriteValue(parent, "UCLAudiogram", UseAudiogramForUCL);
			XmlHelper.WriteValue(parent, "FFTCorrection", FFTCorrectedLevel);
			XmlHelper.WriteValue(parent, "ShowDeltaValues", ShowDeltaValues);

			XmlHelper.AddElement(parent, "PrintTemplateID", printTemplateID);
			XmlHelper.AddElement(parent, "ReadOnly", ReadOnly.ToString().ToLower());
			XmlHelper.AddElement(parent, "UseLatestAudiogram", UseLatestAudiogram.ToString().ToLower());
			XmlHelper.AddElement(parent, "DisableFittingPrescriptions", DisableFittingPrescriptions.ToString().ToLower());
			// Written as the enum name, which the loaders read back with Enum.Parse.
			XmlHelper.AddElement(parent, "StartupEar", StartupEar.ToString());

			QualityAssuranceSetup.SaveSettings(parent);

			return parent;
		}

		#endregion Methods

		/// <summary>
		/// Occurs when tests are added/removed/moved.
		/// </summary>
		public event AvailableTestsChangedDelegate AvailableTestsChanged;

		#region button press methods

		/// <summary>
		/// Gets the To string.
		/// </summary>
		/// <returns>A <see cref="System.String"/></returns>
		public override string ToString()
		{
			// The asterisk marks a protocol that has unsaved changes.
			if (Temporary)
				return protocolName + "*";

			return protocolName;
		}

		/// <summary>
		/// Clone method.
		/// </summary>
		public object Clone()
		{
			ProtocolSetup result = MemberwiseClone() as ProtocolSetup;
			// Order matters here. The TargetSettings setter points both target fields at the same
			// object, so the next line gives the temporary target its own separate copy.
			result.TargetSettings = (TargetSettingsCommon)targetSettings.Clone();
			result.TemporaryTargetSettings = (TargetSettingsCommon)TemporaryTargetSettings.Clone();
			// The memberwise copy shares the source's PropertyChanged subscribers. Clearing them
			// means later changes on the clone are not reported to whoever listens to the source.
			result.PropertyChanged = null;
			// The quality assurance settings get their own copy through a save and load round trip.
			var qaDoc = new XmlDocument();
			var qaElement = qaDoc.CreateElement("Settings");
			qualityAssuranceSetup.SaveSettings(qaElement);
			result.qualityAssuranceSetup = new QualityAssuranceSetup();
			result.qualityAssuranceSetup.LoadSettings(qaElement);
			var newList = new List<IRemTestSetup>();
			for (int i = 0; i < Tests.Count; i++)
				newList.Add((TestSetup)Tests[i].Clone());
			// Assigning through the Tests setter makes the clone listen to its own test copies.
			// The list copied by MemberwiseClone belongs to the source.
			result.Tests = newList;
			// The setters above have marked the clone temporary. Resetting it here also clears
			// TemporaryMode on each cloned test.
			result.Temporary = false;
			return result;
		}

		/// <summary>
		/// Used to be able link to a prepared print template. Empty string means use standard template.
		/// </summary>
		public string PrintTemplateID
		{
			get { return printTemplateID; }
			set
			{
				if (value == printTemplateID) return;
				printTemplateID = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Is this a factory protocol.
		/// </summary>
		public bool FactoryProtocol { get; set; }

		/// <summary>
		/// If the factory protocol uses a user defined print template. It will then be visible and possible to edit.
		/// </summary>
		public bool FactoryProtocolUserDefinedPrintTemplate { get; set; }

		/// <summary>
		/// Tells whether button should be visible at protocol selection.
		/// </summary>
		public bool Visible
		{
			get { return isVisible; }
			set { isVisible = value; }
		}

		/// <summary>
		/// Gets or sets the protocol guid.
		/// </summary>
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// Gets or sets the protocol name.
		/// </summary>
		public string Name
		{
			get { return protocolName; }
			set
			{
				if (value == protocolName) return;
				protocolName = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Gets or sets whether the protocol is described as read only
		/// </summary>
		public bool ReadOnly { get; set; }

		/// <summary>
		/// For which market is the protocol.
		/// </summary>
		public RegionCode Region
		{
			get { return market; }
			set { market = value; }
		}

		/// <summary>
		/// Is the protocol temporary? A protocol is temporary if the user has changed it.
		/// </summary>
		public bool Temporary
		{
			get { return temporary; }
			set
			{
				if (value.Equals(temporary)) return;
				temporary = value;
				// Only clearing the flag reaches into the tests. Every entry must be a TestSetup,
				// or the cast throws.
				if (!temporary)
				{
					foreach (IRemTestSetup sb in Tests)
					{
						((TestSetup)sb).TemporaryMode = false;
					}
				}
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Returns true if this protocol is the current protocol
		/// </summary>
		public bool CurrentProtocol { get; set; }

		/// <summary>
		/// Quality assurance settings.
		/// </summary>
		public IQualityAssuranceSetup QualityAssuranceSetup
		{
			get { return qualityAssuranceSetup; }
			set
			{
				qualityAssuranceSetup = value;
				OnPropertyChanged();
			}
		}
		#endregion button press methods

		/// <summary>
		/// Change position for a test.
		/// </summary>
		/// <param name="directionUp"></param>
		/// <param name="testSetup"></param>
		public void MoveTest(bool directionUp, IRemTestSetup testSetup)
		{
			int index = Tests.IndexOf(testSetup);
			if(index == -1) return;
			int newIndex;
			if (directionUp)
			{
				if(index == 0) return;
				newIndex = index - 1;
			}
			else
			{
				if (index == Tests.Count - 1) return;
				newIndex = index + 1;
			}
			// Remove then Insert at index ± 1 swaps the test with its neighbour. The method does
			// nothing when the test is not in the list or is already at that end.
			Tests.Remove(testSetup);
			Tests.Insert(newIndex, testSetup);
			if (AvailableTestsChanged != null)
				AvailableTestsChanged(Tests);

			// Raising the notification also marks the protocol temporary.
			OnPropertyChanged("Tests");
		}

		/// <summary>
		/// Used when exporting a protocol to a separate file.
		/// Goes through the tests to export and edit the root node.
		/// </summary>
		/// <param name="root"></param>
		public void  GetAsXML(XmlElement root)
		{
			// Name
			XmlElement guidElement = XmlHelper.AddElement(root, "ProtocolName", Name);
			// An exported file always carries a guid. This assigns a new one to this protocol as
			// well, without marking it temporary.
			if (Guid == Guid.Empty)
				Guid = Guid.NewGuid();

			guidElement.SetAttribute("guid", Guid.ToString());
			XmlHelper.AddElement(root, "Region", Region.ToString());

			// Settings
			XmlElement settingsElement = XmlHelper.AddElement(root, "Settings");
			settingsElement = GetSettingsAsXml(settingsElement);

			// Fitting settings
			XmlElement fittingSettingsElement = XmlHelper.AddElement(settingsElement, "DefaultFittingPrescription");
			TargetSettings.GetSettingsAsXml(fittingSettingsElement, false, true);

			// Tests

			foreach (TestSetup test in Tests)
			{
				// Placeholder tests of type REMNothing are not exported.
				if (test.TestType != REMTestType.REMNothing)
				{
					XmlElement testElement = XmlHelper.AddElement(root, "Test");
					testElement = test.GetSettingsAsXml(testElement, true, false);
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// Every notified change except to Temporary itself marks the protocol as temporary.
			// This is why the loaders and Clone set Temporary back to false as their last step.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

			// Changes a temporary protocol is possible to save or save as
			if(propertyName != "Temporary")
				Temporary = true;
		}

		/// <summary>
		/// Copy data from source to this instance.
		/// </summary>
		/// <param name="source"></param>
		public void CopyFrom(IProtocolSetup source)
		{
			var doc = new XmlDocument();
			// The root element only carries the exported content. Its name is never read.
			var element = doc.CreateElement("hep");
			source.GetAsXML(element);
			// The round trip through XML copies the name and guid too. Passing true for isCopyFrom
			// lets same-length test lists be reloaded into the existing test objects.
			LoadSettings(element, true, false, true);
		}
	}
}
