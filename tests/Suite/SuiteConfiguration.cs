using System;
using System.Collections.Generic;
using System.Drawing;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Enums;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace Tests.Suite
{
    /// <summary>
    /// A suite's configuration for tests: name, version, development state, Noah settings and
    /// settings folder as given; what tests do not read is not supported.
    /// </summary>
    public class SuiteConfiguration : IConfiguration
    {
        public string SuiteName { get; set; }

        public Version SuiteVersion { get; set; }

        public DevelopmentState DevelopmentState { get; set; }

        public SuiteNoahConfiguration NoahConfiguration { get; set; }

        public string SettingsPath { get; set; }

        public bool HasOnlineMode => throw new NotSupportedException();

        public bool HasProtocolAccess => throw new NotSupportedException();

        public bool HasPressure => throw new NotSupportedException();

        public IEnumerable<ModuleId> AvailableModuleIds => throw new NotSupportedException();

        public IEnumerable<RegionCode> AvailableRegionCodes => throw new NotSupportedException();

        public string InstallPath => throw new NotSupportedException();

        public string SuiteApplicationName => throw new NotSupportedException();

        public SuiteID SuiteId => throw new NotSupportedException();

        public Version BuildVersion => throw new NotSupportedException();

        public IFirmwareControl FirmwareControl => throw new NotSupportedException();

        public Icon SuiteIcon => throw new NotSupportedException();

        public bool UseLocalPrintWizard => throw new NotSupportedException();

        public bool UseTester => throw new NotSupportedException();

        public bool ShowBusyScreen { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

        public string TextForSimulatedDialog => throw new NotSupportedException();

        public string StartingSuiteText => throw new NotSupportedException();

        public bool ShowEnableModuleCheckBoxInSettings => throw new NotSupportedException();

        public string ApplicationGuid => throw new NotSupportedException();

        public string OtoAccessNextGuid => throw new NotSupportedException();

        public string MutexId => throw new NotSupportedException();

        public bool ShoulderBuxButtonSupport => throw new NotSupportedException();

        public bool AllowSimulationMode => throw new NotSupportedException();

        public IEnumerable<HardwareId> GetAvailebelHardwareIds(ModuleId moduleId) => throw new NotSupportedException();

        public bool AllowConnect(HardwareId hardwareId) => throw new NotSupportedException();

        public bool ModuleVisible(IGeneralHardware hardware, ModuleId moduleId) => throw new NotSupportedException();
    }
}
