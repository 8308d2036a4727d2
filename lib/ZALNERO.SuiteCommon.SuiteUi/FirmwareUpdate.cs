using System.Windows.Forms;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    /// <summary>
    /// Checks a newly connected instrument's firmware against the suite's minimum and offers the
    /// update.
    /// </summary>
    public static class FirmwareUpdate
    {
        /// <summary>
        /// True when the instrument's firmware was updated, so it has to be connected anew; false
        /// when the firmware is recent enough or was left as it is.
        /// </summary>
        public static bool CheckFirmwareVersion(IWin32Window owner, IConfiguration configuration, IGeneralHardware hardware)
        {
            IFirmwareControl firmwareControl = configuration.FirmwareControl;
            IVersionInfo versionInfo = hardware?.GetInterface<IVersionInfo>();
            if (firmwareControl == null || versionInfo?.FirmwareVersion == null)
            {
                return false;
            }

            System.Version minimum = firmwareControl.MinmumFirmwareVersion(hardware);
            if (minimum == null || versionInfo.FirmwareVersion >= minimum)
            {
                return false;
            }

            if (!firmwareControl.CanUpdateFirmware(hardware.GetInterface<HardwareId>()))
            {
                SuiteMessage.Show(owner, configuration, Resources.textPleaseUpdateFirmware, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            if (SuiteMessage.Show(owner, configuration, Resources.UpgradeFirmware, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return false;
            }

            if (!firmwareControl.UpdateFirmware(hardware))
            {
                return false;
            }

            SuiteMessage.Show(owner, configuration, Resources.FirmwareUpgradeSucceeded, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }
}
