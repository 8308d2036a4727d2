using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData.DataSets
{
	/// <summary>
	/// Tone added delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="toneData">The tone added.</param>
	public delegate void ToneDataAddedDelegate(ToneDataSet sender, ToneData toneData);

	/// <summary>
	/// Tone removed delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="toneData">The tone removed.</param>
	public delegate void ToneDataRemovedDelegate(ToneDataSet sender, ToneData toneData);

	/// <summary>
	/// Tone DataSet changed delegate.
	/// </summary>
	public delegate void ToneDataSetChangedDelegate(ToneDataSet toneDataSet, ConductionTypes conduction, EarSide ear, SubMeasurementTypes subType);

	/// <summary>
	/// TonePointAdded delegate.
	/// </summary>
	public delegate void TonePointAddedDelegate(ToneData toneData, TonePoint tonePoint);

	/// <summary>
	/// TonePointChanged delegate.
	/// </summary>
	public delegate void TonePointChangedDelegate(ToneData toneData, TonePoint tonePoint);

	/// <summary>
	/// TonePointRemoved delegate.
	/// </summary>
	public delegate void TonePointRemovedDelegate(ToneData toneData, TonePoint tonePoint);
}
