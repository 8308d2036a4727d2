/*
 * Declares notifications for ToneData, passing the change kind and affected TonePoint, and for
 * ToneDecayData, passing only the changed object.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData
{
	public delegate void ToneDataChangedDelegate(ToneData sender, ToneDataChangeType changeType, TonePoint tonePoint);
	public enum ToneDataChangeType
	{
		Added,
		Changed,
		Removed,
		Earside
	}

    public delegate void ToneDecayDataChangedDelegate(ToneDecayData toneDecayData);
}
