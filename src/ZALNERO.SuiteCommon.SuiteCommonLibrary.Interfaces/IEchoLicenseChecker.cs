using ZALNERO.Common.GeneralHardware;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    /// <summary>
    /// Decides whether echo hardware is licensed; unregistered hardware counts as licensed.
    /// </summary>
    public interface IEchoLicenseChecker
    {
        /// <summary>
        /// Func containing true if at least one echohardware is connected and licensed.
        /// </summary>
        Func<bool> IsLicensed { get; }

        /// <summary>
        /// Registers an echo hardware to the echo license checker.
        /// Echo hardwares which are not registered will always be considered licensed.
        /// The echo license checker won't take action to unregister echo harwares.
        /// </summary>
        /// <param name="hardware"></param>
        void RegisterHardware(IGeneralHardware hardware);
        /// <summary>
        /// Hardware must be unregistered by the caller, because the checker never removes it by
        /// itself.
        /// </summary>
        void UnregisterHardware(IGeneralHardware hardware);
    }
}
