/*
 * Change notification for WeberData with the change kind and affected WeberPoint; the kinds match
 * ToneDataChangeType, Earside included.
 */
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData
{
	public delegate void WeberDataChangedDelegate(WeberData sender, WeberDataChangeType weberDataChangeType, WeberPoint weberPoint);
	public enum WeberDataChangeType
	{
		Added,
		Changed,
		Removed,
		Earside
	}
}
