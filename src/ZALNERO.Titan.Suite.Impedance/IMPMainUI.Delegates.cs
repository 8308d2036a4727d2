/*
 * Declares the private delegate types that the IMPMainUI partial class uses, one per callback
 * signature: license check, pause with test index, subtest and value, done and subtest done with
 * an index, error handling, protocol combo update and post-load UI update. It also exposes whether
 * external sync is licensed.
 */
using System;
using System.Windows.Forms;

using ZALNERO.Common.UI;
using ZALNERO.SuiteCommon.SuiteCommonLibrary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources;
using System.ComponentModel;
using ImpCommon;

using ZALNERO.Common.ModuleControlInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface.IMP;

using ZALNERO.SuiteCommon.SuiteCommonLibrary.Sessions;
using System.Xml.Serialization;
using IA.CommonDbCompatibility;

namespace ZALNERO.Titan.Suite.Impedance
{
    /// <summary>
    /// A common base class for all Impedance standalone and suite modules.
    /// </summary>
    public partial class IMPMainUI : GradientUserControl, IModuleLogic, INotifyPropertyChanged, ISettingObserver, ISessionObserver, IModuleSync, IPressureData, IModuleCombined, IModuleUi, ISessionAutoSave
    {
        private delegate void CheckForLicenseDelegate();

        private delegate void DoPauseDelegate(Int32 testIndex, Int32 subtest, Int32 value);

        private delegate void DoneDelegate(Int32 index);

        private delegate void SubTestDoneDelegate(Int32 index);

        private delegate void TitanErrorhandler(Error e);

        private delegate void UpdateProtocolCombo();

        private delegate void UpdateUIAfterLoadedSettingsDelegate();

        /// <summary>
        /// Reads licenseHolder on every access rather than caching, so a license change shows up at
        /// the next read.
        /// </summary>
        private bool HasLicenseToExternalSync
        {
            get
            {
                return licenseHolder.HasLicenseToExternalSync;
            }
        }
    }
}
