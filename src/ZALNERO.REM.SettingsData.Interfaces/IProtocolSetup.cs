using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using ZALNERO.Common.Data;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using REMCommon;
using SELDAVEX.Common.DatabaseInterface;
using IProtocol = ZALNERO.Common.Data.IProtocol;

namespace ZALNERO.REM.SettingsData.Interfaces
{
	/// <summary>
	/// Combines the shared IProtocol contract with change notification and cloning; Clone returns
	/// object and needs a cast.
	/// </summary>
	public interface IProtocolSetup : ICloneable, IProtocol, INotifyPropertyChanged
	{
		/// <summary>
		/// Working copy of the target settings used in temporary mode, kept apart from the stored
		/// TargetSettings.
		/// </summary>
		TargetSettingsCommon TemporaryTargetSettings
		{
			get;
			set;
		}

		TargetSettingsCommon TargetSettings
		{
			get;
			set;
		}

		/// <summary>
		/// Takes over the settings of source into this instance instead of creating a new object.
		/// </summary>
		void CopyFrom(IProtocolSetup source);

		/// <summary>
		/// Returns the loaded protocol; callers should use the returned instance rather than assume
		/// this one was filled.
		/// </summary>
		IProtocolSetup LoadSettings(XmlElement protocolSetupElement, bool includeNameElement, bool isImport, bool isCopyFrom);

		/// <summary>
		/// Writes the protocol into sourceXml, which must already exist.
		/// </summary>
		void GetAsXML(XmlElement sourceXml);

		/// <summary>
		/// Returns/sets a Boolean value indicating whether the protocol is a factory protocol or not.
		/// </summary>
		bool FactoryProtocol { get; set; }

		/// <summary>
		/// True if a factory protocol was altered by the user with user settings.
		/// </summary>
		bool FactoryProtocolUserDefinedPrintTemplate { get; set; }

		/// <summary>
		/// Returns a Boolean value indicating whether the protocol is empty or has only Openfit-tests.
		/// </summary>
		bool EmptyOrOnlyOpenfit { get; }

		/// <summary>
		/// If the protocol may be moved from the visible to the invisible list this property shall be used and not the list items!
		/// </summary>
		bool Visible { get; set; }

		/// <summary>
		/// Returns/sets the protocols unique ID, creates a new ID if ID == null
		/// </summary>
		Guid Guid { get; set; }


		/// <summary>
		/// All description for the tests.
		/// Implemented as a List becasue of the index to identify an object
		/// </summary>
		List<IRemTestSetup> Tests { get; }

		/// <summary>
		/// Ear that is measured first when the protocol starts.
		/// </summary>
		EarSide StartupEar { get; set; }

		/// <summary>
		/// When true, the loudness discomfort levels are taken from the audiogram instead of being
		/// entered separately.
		/// </summary>
		bool UseAudiogramForUCL { get; set; }

		bool UseLatestAudiogram { get; set; }

		/// <summary>
		/// Do not display two screen (left - right)
		/// </summary>
		bool DisplayCombinedScreen { get; set; }

		/// <summary>
		/// Do not use any and all fitting presciptions in the module
		/// </summary>
		bool DisableFittingPrescriptions { get; set; }

		/// <summary>
		/// Display charts showing delta dbSPLs
		/// </summary>
		bool ShowDeltaValues { get; set; }

		/// <summary>
		/// May be replaced as a whole, so references held to the previous setup are no longer in
		/// effect.
		/// </summary>
		IQualityAssuranceSetup QualityAssuranceSetup { get; set; }

		XmlElement GetSettingsAsXml(XmlElement protSettingsElement);
		/// <summary>
		/// Overload that loads from a database session rather than from XML.
		/// </summary>
		IProtocolSetup LoadSettings(ISession protocolSetupElement);

		/// <summary>
		/// Raises AvailableTestsChanged so views can rebuild their test lists.
		/// </summary>
		void AddNewTest(REMTestType testType, string testName);

		/// <summary>
		/// Moves the test one place up when directionUp is true, otherwise one place down; order in
		/// Tests is the order of use.
		/// </summary>
		void MoveTest(bool directionUp, IRemTestSetup elm);

		void RemoveTest(IRemTestSetup tag);

		/// <summary>
		/// Looks up by type; if several tests have that type, the one returned is decided by the
		/// implementation.
		/// </summary>
		IRemTestSetup GetTest(REMTestType remTestType);

		/// <summary>
		/// Raised after tests are added, moved or removed.
		/// </summary>
		event AvailableTestsChangedDelegate AvailableTestsChanged;
	}
}
