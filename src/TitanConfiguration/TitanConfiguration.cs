/*
 * Describes the Titan suite to the shared suite framework through identity strings, versions,
 * paths, feature flags, module and region lists, and connection rules. Most members return
 * constants. BuildVersion, NoahConfiguration and the path properties are computed again on each
 * read. Firmware control is created once on first use and then reused. Titan is the only hardware
 * offered to modules and the only hardware allowed to connect.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace TitanConfiguration
{
	public class TitanConfiguration : IConfiguration
	{
		private IFirmwareControl firmwareControl;

		#region Properties

		public bool AllowSimulationMode { get; set; }

		public string ApplicationGuid => @"AD6C332F-ED1F-4CC5-AA7B-D59D1EC63CEC";
		public IEnumerable<ModuleId> AvailableModuleIds { get; } = new[]
		{
			ModuleId.None,
			ModuleId.Impedance,
			ModuleId.ABRIS,
			ModuleId.Dp,
			ModuleId.Te
		};

		public Version BuildVersion
		{
			get
			{
				// Any failure, such as no entry assembly or a missing or unparsable file version,
				// yields version 0.0 instead of throwing.
				try
				{
					return new Version(FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion);
				}
				catch (Exception)
				{
					return new Version();
				}
			}
		}

		DevelopmentState IConfiguration.DevelopmentState => DevelopmentState.Stable;
		/// <summary>
		/// Caching keeps one instance, so the Versions list filled by MinmumFirmwareVersion stays
		/// readable through later reads of this property.
		/// </summary>
		public IFirmwareControl FirmwareControl => firmwareControl ?? (firmwareControl = new FirmwareControl());

		public int ForcedStartActionTime => 3000;

		public int ForcedStartWarningTime => 800;

		public bool HasOnlineMode => true;

		public bool HasPressure => true;

		public bool HasProtocolAccess => true;

		public bool HasSimulation => true;

		public string InstallPath => AppDomain.CurrentDomain.BaseDirectory;
		/// <summary>
		/// This property and SuiteIcon are get-only with no initializer or constructor, so both
		/// stay null.
		/// </summary>
		public string MutexId { get; }

		/// <summary>
		/// A new object is built on every read, and Executable and Logofile both resolve to
		/// "TitanModuleSuite.exe".
		/// </summary>
		SuiteNoahConfiguration IConfiguration.NoahConfiguration => new SuiteNoahConfiguration
		{
			NoahModuleId = 0x00160018,
			Executable = SuiteApplicationName + ".exe",
			Logofile = SuiteApplicationName + ".exe"
		};

		public string OtoAccessHardwareName => "";

		public Bitmap OtoAccessImage => null;

		public string OtoAccessNextGuid => @"SOFTWARE\Evrovex\" + SuiteName + @"\";

		/// <summary>
		/// Example result: the common application data folder followed by "\Evrovex\Titan Suite\",
		/// ending in a backslash.
		/// </summary>
		public string SettingsPath =>
			Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Evrovex\" +
			SuiteName + @"\";

		public bool ShoulderBuxButtonSupport => true;
		public bool ShowBusyScreen
		{
			get => true;
			// The setter discards its value, so the busy screen always stays on.
			set { }
		}

		public bool ShowEnableModuleCheckBoxInSettings => false;

		public string StartingSuiteText => SuiteName;

		public string SuiteApplicationName => @"TitanModuleSuite";

		public Icon SuiteIcon { get; }

		public SuiteID SuiteId => SuiteID.SuiteTitan;

		public string SuiteName => @"Titan Suite";

		public SuiteID SuiteType => SuiteID.SuiteTitan;

		public Version SuiteVersion => new Version(3, 7, 2, 0);

		public string TextForSimulatedDialog => "";

		public bool UseLocalPrintWizard => true;

		public bool UseTester => true;

		#endregion

		#region Methods

		public bool AllowConnect(HardwareId hardwareId)
		{
			// SimulatedNeptune is refused here even though HardwareCreator can build it.
			return hardwareId == HardwareId.Titan;
		}

		public IEnumerable<HardwareId> GetAvailebelHardwareIds(ModuleId moduleId)
		{
			// The module id is ignored, and every module gets the same one-element list.
			return new[] { HardwareId.Titan };
		}

		public bool ModuleVisible(IGeneralHardware hardware, ModuleId moduleId)
		{
			return true;
		}

		#endregion

		public IEnumerable<RegionCode> AvailableRegionCodes { get; } = new List<RegionCode>
		{
			RegionCode.Unknown,
			RegionCode.RoW,
			RegionCode.US,
			RegionCode.Canada,
			RegionCode.China
		};
	}
}
