/*
 * Builds, for one hardware object, a Func<bool> that yields a license check result each time it is
 * called.
 */
using ZALNERO.Common.GeneralHardware;
using System;

namespace ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces
{
    public interface IEchoLicenseCheckerFactory
    {
        Func<bool> CreateLicenseCheck(IGeneralHardware hardware);
    }
}
