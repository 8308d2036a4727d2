/*
 * Enumerates the six kinds of change that ANL data can report.
 */
namespace ZALNERO.AUD.AUDData
{
	public enum ANLDataChangeType
	{
		MCL_High,
		MCL_Low,
		MCL_Real,
		BNL,
		ANL,
		Prediction
	}
}
