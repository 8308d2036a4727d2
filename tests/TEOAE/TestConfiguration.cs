using System;
using System.Collections.Generic;
using System.Drawing;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Tests.TEOAE
{
    /// <summary>
    /// The suite's configuration as the TE tests need it: a settings folder, no pump.
    /// </summary>
    internal class TestConfiguration : IConfiguration
    {
        public TestConfiguration(string settingsPath)
        {
            SettingsPath = settingsPath;
        }

        public bool HasOnlineMode => false;

        public bool HasProtocolAccess => false;

        public bool HasPressure => false;

        public IEnumerable<ModuleId> AvailableModuleIds => new[] { ModuleId.TEOAE };

        public IEnumerable<RegionCode> AvailableRegionCodes => new RegionCode[0];

        public string InstallPath => SettingsPath;

        public string SettingsPath { get; }

        public string SuiteName => "Test Suite";

        public string SuiteApplicationName => "TestSuite";

        public SuiteID SuiteId => SuiteID.SuiteTitan;

        public Version SuiteVersion => new Version(1, 0);

        public Version BuildVersion => new Version(1, 0);

        public IFirmwareControl FirmwareControl => null;

        public Icon SuiteIcon => null;

        public SuiteNoahConfiguration NoahConfiguration => default(SuiteNoahConfiguration);

        public DevelopmentState DevelopmentState => DevelopmentState.Release;

        public bool UseLocalPrintWizard => true;

        public bool UseTester => false;

        public bool ShowBusyScreen { get; set; }

        public string TextForSimulatedDialog => string.Empty;

        public string StartingSuiteText => string.Empty;

        public bool ShowEnableModuleCheckBoxInSettings => false;

        public string ApplicationGuid => Guid.Empty.ToString();

        public string OtoAccessNextGuid => Guid.Empty.ToString();

        public string MutexId => "TestSuite";

        public bool ShoulderBuxButtonSupport => false;

        public bool AllowSimulationMode => true;

        public IEnumerable<HardwareId> GetAvailebelHardwareIds(ModuleId moduleId) => new[] { HardwareId.Titan };

        public bool AllowConnect(HardwareId hardwareId) => hardwareId == HardwareId.Titan;

        public bool ModuleVisible(IGeneralHardware hardware, ModuleId moduleId) => true;
    }
}
