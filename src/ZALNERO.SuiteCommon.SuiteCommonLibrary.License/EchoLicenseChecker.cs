/*
 * Answers whether a license is present through the IsLicensed delegate. With a factory, each
 * registered hardware item gets a license check from that factory, and the answer is true if any
 * check passes; with a plain delegate, that delegate is used as is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.License
{
    public class EchoLicenseChecker : IEchoLicenseChecker
    {
        private readonly IEchoLicenseCheckerFactory factory;

        private readonly Dictionary<IGeneralHardware, Func<bool>> licenseDictionary;

        public EchoLicenseChecker(IEchoLicenseCheckerFactory factory)
        {
            this.factory      = factory;
            licenseDictionary = new Dictionary<IGeneralHardware, Func<bool>>();
            // Checks run each time IsLicensed is invoked, not at registration; with nothing
            // registered, Any returns false.
            IsLicensed  = () => licenseDictionary.Values.Any(licenseCheck => licenseCheck());
        }

        /// <summary>
        /// Leaves the factory and the dictionary unset, so RegisterHardware and UnregisterHardware
        /// need the factory constructor.
        /// </summary>
        public EchoLicenseChecker(Func<bool> isLicensed) { IsLicensed = isLicensed; }
        public Func<bool> IsLicensed { get; }

        public void RegisterHardware(IGeneralHardware hardware)
        {
            var licenseCheck = factory.CreateLicenseCheck(hardware);

            // Registering the same hardware again replaces its check instead of adding a second
            // one.
            if (licenseDictionary.ContainsKey(hardware))
            {
                licenseDictionary[hardware] = licenseCheck;
                return;
            }

            licenseDictionary.Add(hardware, licenseCheck);
        }

        public void UnregisterHardware(IGeneralHardware hardware)
        {
            if (licenseDictionary.ContainsKey(hardware))
            {
                licenseDictionary.Remove(hardware);
            }
        }
    }
}
