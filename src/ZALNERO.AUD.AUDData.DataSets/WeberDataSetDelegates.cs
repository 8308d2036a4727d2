using ZALNERO.Common.GeneralSuiteAndModuleInterface;


namespace ZALNERO.AUD.AUDData.DataSets
{
	/// <summary>
	/// WeberDataAdded delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="weberData">The added data.</param>
	public delegate void WeberDataAddedDelegate(WeberDataSet sender, WeberData weberData);

	/// <summary>
	/// WeberDataAdded delegate.
	/// </summary>
	/// <param name="sender">The dataset.</param>
	/// <param name="weberData">The removed data.</param>
	public delegate void WeberDataRemovedDelegate(WeberDataSet sender, WeberData weberData);
}
