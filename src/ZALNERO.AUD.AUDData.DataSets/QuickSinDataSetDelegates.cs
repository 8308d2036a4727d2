using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData.DataSets
{
	/// <summary>
	/// QuickSinDataAdded delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="quickSinData">The added data.</param>
	public delegate void QuickSinDataAddedDelegate(QuickSinDataSet sender, QuickSinData quickSinData);

	/// <summary>
	/// QuickSinDataAdded delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="quickSinData">The removed data.</param>
	public delegate void QuickSinDataRemoveDelegate(QuickSinDataSet sender, QuickSinData quickSinData);
}
