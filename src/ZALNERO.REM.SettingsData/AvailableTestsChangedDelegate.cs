/*
 * Callback type for the AvailableTestsChanged event, which receives the list of test setups.
 */
using System.Collections.Generic;
using ZALNERO.REM.SettingsData.Interfaces;

namespace ZALNERO.REM.SettingsData
{
	public delegate void AvailableTestsChangedDelegate(List<IRemTestSetup> tests);
}
