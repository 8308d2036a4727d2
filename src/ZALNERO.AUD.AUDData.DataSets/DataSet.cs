using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
	/// <summary>
	/// CPT data changed delegate.
	/// </summary>
	/// <param name="earSide">The ear.</param>
	/// <param name="cptValue">The value.</param>
	public delegate void CPTChangedDelegate(EarSide earSide, double cptValue);

	/// <summary>
	/// Tone DataSet changed delegate.
	/// </summary>
	public delegate void DataSetChangedDelegate();

	/// <summary>
	/// An AUD Dataset.
	/// </summary>
	public interface IDataSet
	{
		/// <summary>
		/// Fired when the dataset has changed.
		/// </summary>
		event DataSetChangedDelegate DataSetChanged;

		/// <summary>
		/// Remove all events pointing to this dataset.
		/// </summary>
		void ResetEvents();
	}
}
