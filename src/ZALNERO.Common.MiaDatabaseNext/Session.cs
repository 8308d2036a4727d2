/*
 * Wraps one stored session record, either created new for a module or loaded by id, and moves its
 * settings and tests between the store and in-memory objects. Loading reads the stored settings
 * text. Non-empty text is parsed as XML to recover the module, the platform and a settings stream.
 * Empty text marks older data: its module is guessed from the recording software name, and its
 * single stored test is run through a converter that fills this session. Saving writes the
 * settings XML, description, name and dates back, inserts or updates the record, then saves each
 * test under the session's id and notifies the client. The Settings property loads on its first
 * read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.DatabaseInterface;

using ISession = ZALNERO.Common.DatabaseInterface.ISession;
using ITest = ZALNERO.Common.DatabaseInterface.ITest;
using DataConverter = ZALNERO.Common.Data.DataConverter;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.Common.MiaDatabaseNext
{
	using MIA = ZALNERO.Common.MIA2;

	public class Session : EternalMarshalByRefObject, ISession
	{
		protected enum DataFormat
		{
			Legacy,
			OldAffinity,
			Current,
		}

		private readonly IMiaDatabase mainDatabase;
		private readonly Client client;
		private readonly MIA.ISession miaSession;
		private DateTime createDate;
		private readonly DateTime lastModifiedDate;
		private string name;
		private ModuleId moduleId;
		private ModuleId askingModuleId;
		private string moduleVersion;
		private string platform = "Unknown";
		private string firmwareVersion = "Unknown";
		/// <summary>
		/// Set by LoadXml to true when the stored settings text is empty. Load then takes the
		/// converter paths instead of ReadNewData.
		/// </summary>
		private bool oldData;
		private readonly List<Test> tests = new List<Test>();
		/// <summary>
		/// Once ActivateCompressedData sets this, Save switches every test to compressed storage
		/// before saving it.
		/// </summary>
		private bool useCompressedData;
		/// <summary>
		/// Holds the Settings XML. It stays null until Load, ReadSessionInfoFromXml or the Settings
		/// setter fills it, and the Settings getter relies on that null to decide when to call
		/// Load.
		/// </summary>
		private MemoryStream settingsStream;

		/// <summary>
		/// Creates a session that is not yet stored. Id 0 makes Save insert it with SaveNew, and
		/// the platform values are copied from the database when the session is built.
		/// </summary>
		public Session( IMiaDatabase mainDatabase, Client client, ModuleId moduleId, DateTime createDate, string sessionName )
			: this( mainDatabase, client, moduleId )
		{
			miaSession.Id = 0;

			platform = mainDatabase.Platform;
			firmwareVersion = mainDatabase.PlatformVersion;

			this.createDate = createDate;
			lastModifiedDate = DateTime.Now;
			this.name = sessionName;

			InitializeCreator( mainDatabase.MiaDatabase.CurrentExaminerId );
		}

		/// <summary>
		/// askingModuleId is assigned before LoadXml runs because module guessing for "IAP" records
		/// compares against it.
		/// </summary>
		public Session( IMiaDatabase mainDatabase, Client client, int sessionId, ModuleId askingModuleId )
			: this( mainDatabase, client, ModuleId.None )
		{
			if ( sessionId == 0 )
			{
				throw new ArgumentException( "An id of 0 is not allowed" );
			}

			this.askingModuleId = askingModuleId;
			miaSession.Id = sessionId;
			miaSession.Load();
			LoadXml();

			// Dates and name come from the record only when a module was recognized. Otherwise
			// they keep their defaults, DateTime.MinValue for both dates.
			if ( moduleId != ModuleId.None )
			{
				createDate = DateTime.Parse( miaSession.CreateDate, CultureInfo.InvariantCulture );
				lastModifiedDate = DateTime.Parse( miaSession.UpdateDate, CultureInfo.InvariantCulture );
				name = miaSession.SessionName;
			}

			InitializeCreator( miaSession.ExaminerId );
		}

		/// <summary>
		/// Shared setup: takes a session object from the database and records this assembly's
		/// version as the module version. ReadSessionInfoFromXml may later replace it with the
		/// stored version.
		/// </summary>
		private Session( IMiaDatabase mainDatabase, Client client, ModuleId moduleId )
		{
			this.mainDatabase = mainDatabase;
			this.client = client;

			miaSession = mainDatabase.MiaDatabase.GetSessionObject;

			this.moduleId = moduleId;
			moduleVersion = typeof( Session ).Assembly.GetName().Version.ToString();
		}

		public int Id
		{
			get { return miaSession.Id; }
		}

		public override string ToString()
		{
			return CreateDate.ToString();
		}

		/// <summary>
		/// Identity rests on the stored id alone, so two unsaved sessions, both with id 0, compare
		/// equal.
		/// </summary>
		public override bool Equals( object obj )
		{
			return obj is Session && Id == ( (Session)obj ).Id;
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		#region ISession Members

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public ModuleId Module
		{
			get { return moduleId; }
			set { moduleId = value; }
		}

		public ModuleId AskingModuleId
		{
			get { return askingModuleId; }
			set { askingModuleId = value; }
		}

		public string ModuleVersion
		{
			get { return moduleVersion; }
		}

		public string Platform
		{
			get { return platform; }
		}

		public string FirmwareVersion
		{
			get { return firmwareVersion; }
		}

		public DateTime CreateDate
		{
			get { return createDate; }
			set { createDate = value; }
		}

		public DateTime LastModifiedDate
		{
			get { return lastModifiedDate; }
		}

		public Stream Settings
		{
			get
			{
				// The first read triggers Load. For an unsaved session that yields an empty
				// stream.
				if ( settingsStream == null )
				{
					Load();
				}
				return settingsStream;
			}
			// The cast means any stream other than a MemoryStream throws InvalidCastException.
			set { settingsStream = (MemoryStream)value; }
		}

		public IEnumerable<ITest> Tests
		{
			get { return tests; }
		}

		public ITest NewTest( string testName )
		{
			// The test takes the session id current at this moment, which is 0 for an unsaved
			// session. Save overwrites it with the real id before saving each test.
			Test test = new Test( mainDatabase.MiaDatabase, testName, miaSession.Id );
			tests.Add( test );
			return test;
		}

		public void Load()
		{
			// Id 0 means nothing is stored, so only an empty settings stream is set up.
			if ( miaSession.Id == 0 )
			{
				settingsStream = new MemoryStream();
				return;
			}
			// With no module known, the settings text is read again, which may set oldData and the
			// module.
			if ( moduleId == ModuleId.None )
			{
				LoadXml();
			}
			// Older data first tries the data-plus-calibration XML path. If that returns false,
			// the raw text is wrapped for the converter instead.
			if ( oldData )
			{
				if ( !ReadOldData() )
				{
					ReadLegacyInstrumentData();
				}
			}
			else
			{
				ReadNewData();
			}
		}

		public void Save()
		{
			MIA.IMia mia = mainDatabase.MiaDatabase;

			// SaveXml reads settingsStream, so Settings must hold XML with a root element before
			// Save. A null stream makes the StreamReader constructor throw.
			SaveXml();
			miaSession.CreateDate = createDate.ToString( CultureInfo.InvariantCulture );

			// The session description is stored as RTF text.
			var descriptionBox=new RichTextBox();
			descriptionBox.Font = new Font( "Arial", 8 );
			// The description text is the creation date rendered in Arial 8.
			descriptionBox.Text = createDate.ToString();
			miaSession.SessionDescription = descriptionBox.Rtf;

			if ( miaSession.ExaminerId == 0 )
			{
				miaSession.ExaminerId = mia.CurrentExaminerId;
			}
			miaSession.SessionName = name;
			// The update date is set equal to the create date, not to the current time.
			miaSession.UpdateDate = miaSession.CreateDate;
			// Id 0 inserts the record under the client's id. The loop below reads miaSession.Id
			// after that call, so tests are filed under the id the record holds then.
			if ( miaSession.Id == 0 )
			{
				miaSession.SaveNew( client.Id );
			}
			else
			{
				miaSession.Save();
			}
			// Tests are saved after the session so they carry its id. Each test writes only if it
			// changed.
			foreach ( Test test in tests )
			{
				if ( useCompressedData )
				{
					test.ActivateCompressedData();
				}
				test.SessionId = miaSession.Id;
				test.Save();
			}
			client.NotifySessionListUpdated();
		}

		public IClient Client
		{
			get { return client; }
		}

		public IUser Creator { get; private set; }

		public event SessionRemovedDelegate SessionRemoved;

		public void ActivateCompressedData()
		{
			useCompressedData = true;
		}

		#endregion

		#region ICustomProperty

		/// <summary>
		/// No custom properties exist: the names list is empty, lookups report absence and the
		/// indexer always throws.
		/// </summary>
		public IEnumerable<string> PropertyNames
		{
			get
			{
				return new string[0];
			}
		}

		public bool PropertyExists( string propertyName )
		{
			return false;
		}

		public Type GetPropertyType( string propertyName )
		{
			return null;
		}

		public object this[string propertyName]
		{
			get
			{
				throw new NotSupportedException( "The property is not supported." );
			}
			set
			{
				throw new NotSupportedException( "The property is not supported." );
			}
		}

		#endregion

		/// <summary>
		/// Builds a Session root with Platform, Module and Settings children. The platform values
		/// come from the database rather than the platform field. Only the inner XML of the
		/// settings stream's root is copied, so a stream holding
		/// &lt;Settings&gt;&lt;A/&gt;&lt;/Settings&gt; ends up as
		/// &lt;Settings&gt;&lt;A/&gt;&lt;/Settings&gt; under Session.
		/// </summary>
		private void SaveXml()
		{
			XmlDocument xmlDocument = XmlHelper.CreateDocument( "Session" );

			XmlElement root = xmlDocument.DocumentElement;

			XmlHelper.AddElement( root, "Platform", mainDatabase.Platform ).SetAttribute( "FirmwareVersion", mainDatabase.PlatformVersion );
			XmlHelper.AddElement( root, "Module", moduleId.ToString() ).SetAttribute( "Version", moduleVersion );
			XmlElement settingElement = XmlHelper.AddElement( root, "Settings" );

			XmlDocument document = new XmlDocument();
			StreamReader reader = new StreamReader( settingsStream );
			// Rewinds first, since the stream may sit at its end after being written.
			settingsStream.Position = 0;
			document.LoadXml( reader.ReadToEnd() );
			settingElement.InnerXml = document.DocumentElement.InnerXml;

			miaSession.SessionSettings = xmlDocument.OuterXml;
		}

		private void LoadXml()
		{
			string settings = miaSession.SessionSettings;

			// Empty settings mark older data. The guessed module is kept only if a converter
			// exists for it.
			if ( settings == "" )
			{
				oldData = true;
				moduleId = FindOldModuleId();
				if ( DataConverter.MagicFactory.GetConverter( moduleId ) == null )
				{
					moduleId = ModuleId.None;
				}
			}
			else
			{
				oldData = false;
				try
				{
					XmlDocument document = new XmlDocument();
					document.LoadXml( settings );
					ReadSessionInfoFromXml( document.DocumentElement );
				}
				catch ( Exception )
				{
					// Any parse or lookup failure, such as a missing Module element, leaves the
					// module unknown and clears the settings. The Settings getter will then call
					// Load again.
					moduleId = ModuleId.None;
					settingsStream = null;
				}
			}
		}

		/// <summary>
		/// Expects Module, Platform and Settings children, and Enum.Parse throws on an unknown
		/// module name. The whole Settings element, tag included, goes into the stream, which is
		/// the wrapper SaveXml strips off again.
		/// </summary>
		private void ReadSessionInfoFromXml( XmlElement root )
		{
			settingsStream = new MemoryStream();

			XmlElement moduleElement = XmlHelper.SelectSingleNode( root, "Module" );
			moduleId = (ModuleId)Enum.Parse( typeof( ModuleId ), moduleElement.InnerText );
			moduleVersion = moduleElement.GetAttribute( "Version" );
			XmlElement platformElement = XmlHelper.SelectSingleNode( root, "Platform" );
			platform = platformElement.InnerText;
			firmwareVersion = platformElement.GetAttribute( "FirmwareVersion" );
			moduleElement = XmlHelper.SelectSingleNode( root, "Settings" );

			StreamWriter streamWriter = new StreamWriter( settingsStream );
			streamWriter.Write( moduleElement.OuterXml );
			streamWriter.Flush();
			settingsStream.Position = 0;
		}

		private ModuleId FindOldModuleId()
		{
			// Maps the recording software name to a module. Unknown names give None.
			switch ( miaSession.RecordingSoftware )
			{
				case "IAP":
					return GetTheModuleType();

				case "AC440":
					return ModuleId.Threshold;

				case "HIT440":
					return ModuleId.Vhit;

				case "REM440":
					return ModuleId.Rem;

				case "DPOAE":
					return ModuleId.Dpoae;

				case "TEOAE":
					return ModuleId.Teoae;

				default:
					return ModuleId.None;
			}
		}

		/// <summary>
		/// Inspects exactly one stored test. A module is returned only when it equals the asking
		/// module and the test text contains one of that module's listed markers. A marker found in
		/// both lists matches whichever module asked, and any exception yields None.
		/// </summary>
		private ModuleId GetTheModuleType()
		{
			try
			{
				int[] ids = GetTestIds();
				tests.Clear();
				if ( ids.Length != 1 )
				{
					return ModuleId.None;
				}
				MIA.ITest storedTest = mainDatabase.MiaDatabase.GetTestObject;
				storedTest.Id = ids[0];
				storedTest.Load();
				MemoryStream stream = new MemoryStream();
				stream.Write( storedTest.TestData, 0, storedTest.TestData.Length );
				// GetBuffer returns the whole internal buffer, which can be longer than the data,
				// so trailing NUL characters are trimmed.
				string testText = Encoding.UTF8.GetString( stream.GetBuffer() ).Trim( '\0' );
				if ( askingModuleId == ModuleId.Threshold )
				{
					if ( testText.Contains( "AS216" ) ||
						 testText.Contains( "AD229" ) ||
						 testText.Contains( "AD226" ) ||
						 testText.Contains( "AC40" ) ||
						 testText.Contains( "AC33" ) ||
						 testText.Contains( "AA1200" ) ||
						 testText.Contains( "AA220" ) ||
						 testText.Contains( "AA222" ) ||
						 testText.Contains( "AT235" ) )
					{
						return ModuleId.Threshold;
					}
				}
				if ( askingModuleId == ModuleId.Impedance )
				{
					if ( testText.Contains( "MT10" ) ||
						 testText.Contains( "AA220" ) ||
						 testText.Contains( "AA222" ) ||
						 testText.Contains( "AT235" ) )
					{
						return ModuleId.Impedance;
					}
				}
			}
			catch { }

			return ModuleId.None;
		}

		/// <summary>
		/// Replaces the test list with one Test per stored id. Failures are only traced, which
		/// leaves whatever was added before the error.
		/// </summary>
		private void ReadNewData()
		{
			try
			{
				MIA.IMia mia = mainDatabase.MiaDatabase;

				int[] testIds = GetTestIds();

				tests.Clear();
				foreach ( int testId in testIds )
				{
					tests.Add( new Test( mia, testId ) );
				}
			}
			catch ( Exception ex )
			{
				Trace.WriteLine( ex.Message );
			}
		}

		/// <summary>
		/// Fallback for older data. The raw text of the single test is wrapped in XML and
		/// converted, and the result supplies the session info and is applied to this session
		/// through SessionTool. XML errors are swallowed, leaving the test list empty.
		/// </summary>
		private void ReadLegacyInstrumentData()
		{
			DataConverter.IConverter converter = DataConverter.MagicFactory.GetConverter( moduleId );

			if ( converter == null )
			{
				moduleId = ModuleId.None;
				return;
			}

			try
			{
				int[] testIds = GetTestIds();

				tests.Clear();

				if ( testIds.Length != 1 )
				{
					moduleId = ModuleId.None;
					return;
				}

				MIA.ITest storedTest = mainDatabase.MiaDatabase.GetTestObject;
				storedTest.Id = testIds[0];
				storedTest.Load();

				MemoryStream stream = new MemoryStream();
				stream.Write( storedTest.TestData, 0, storedTest.TestData.Length );
				string testText = Encoding.UTF8.GetString( stream.GetBuffer() ).Trim( '\0' );

				XmlDocument wrappedDocument = WrapLegacyDataInXml( testText );

				XmlDocument document = converter.Convert( wrappedDocument, null, createDate );

				if ( document != null )
				{
					XmlElement session = XmlHelper.SelectSingleNode( document.DocumentElement, "Session" );
					ReadSessionInfoFromXml( session );
					DataConverter.SessionTool.Convert<ISession>( document, this );
				}
			}
			catch ( System.Xml.XmlException )
			{
			}
		}

		/// <summary>
		/// Puts the text in a Data element under a fixed root name for the converter.
		/// </summary>
		private XmlDocument WrapLegacyDataInXml( string text )
		{
			XmlDocument doc = XmlHelper.CreateDocument( "LegacyData-DFE58F0D-D4B3-4c54-80E0-7227C644DC6F", "", "1" );
			XmlHelper.AddElement( doc.DocumentElement, "Data", text );
			return doc;
		}

		/// <summary>
		/// Returning false lets Load fall back to ReadLegacyInstrumentData.
		/// </summary>
		private bool ReadOldData()
		{
			DataConverter.IConverter converter = DataConverter.MagicFactory.GetConverter( moduleId );

			if ( converter == null )
			{
				moduleId = ModuleId.None;
				return false;
			}

			int[] testIds = GetTestIds();

			tests.Clear();

			if ( testIds.Length != 1 )
			{
				moduleId = ModuleId.None;
				return false;
			}

			MIA.ITest storedTest = mainDatabase.MiaDatabase.GetTestObject;
			storedTest.Id = testIds[0];
			storedTest.Load();

			MemoryStream stream = new MemoryStream();
			stream.Write( storedTest.TestData, 0, storedTest.TestData.Length );

			XmlDocument dataDocument = new XmlDocument();
			XmlDocument calibrationDocument = new XmlDocument();
			// Stored text may hold data XML and calibration XML separated by "@%". For example,
			// "X@%Y" gives two parts. One part means there is no calibration, and more than two
			// parts ends the attempt.
			string[] parts = Encoding.UTF8.GetString( stream.GetBuffer() ).Trim( '\0' ).Split( new string[] { "@%" }, StringSplitOptions.None );
			try
			{
				switch ( parts.Length )
				{
					case 1:
						dataDocument.LoadXml( parts[0] );
						calibrationDocument = null;
						break;

					case 2:
						dataDocument.LoadXml( parts[0] );
						calibrationDocument.LoadXml( parts[1] );
						break;

					default:
						moduleId = ModuleId.None;
						return false;
				}
			}
			catch ( System.Xml.XmlException )
			{
				// Malformed XML returns false without clearing the module, so the legacy path
				// still finds a converter.
				return false;
			}

			XmlDocument document = converter.Convert( dataDocument, calibrationDocument, createDate );

			XmlElement session = XmlHelper.SelectSingleNode( document.DocumentElement, "Session" );
			ReadSessionInfoFromXml( session );
			DataConverter.SessionTool.Convert<ISession>( document, this );

			return true;
		}

		/// <summary>
		/// Lists tests by filtering on this session's id with a test id of 0. A null list becomes
		/// an empty array.
		/// </summary>
		private int[] GetTestIds()
		{
			MIA.ITest storedTest = mainDatabase.MiaDatabase.GetTestObject;
			storedTest.Id = 0;
			storedTest.SessionId = miaSession.Id;
			return storedTest.List() == null ? new int[0] : storedTest.List();
		}


		/// <summary>
		/// Copies the examiner's names and initials into a new User for Creator.
		/// </summary>
		private void InitializeCreator( int examinerId )
		{
			MIA.IExaminer examiner = mainDatabase.MiaDatabase.GetExaminerObject;
			examiner.Id = examinerId;
			examiner.Load();

			Creator = new User { FirstName = examiner.FirstName, LastName = examiner.LastName, Initials = examiner.Initials };
		}
	}
}
