using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// VDBExpressDataAdded delegate.
    /// </summary>
    /// <param name="sender">The dataset.</param>
    /// <param name="data">The added data.</param>
    public delegate void VDBExpressDataAddedDelegate(VDBExpressDataSet sender, VDBExpressData data);

    /// <summary>
    /// VDBExpressDataAdded delegate.
    /// </summary>
    /// <param name="sender">The dataset.</param>
    /// <param name="data">The removed data.</param>
    public delegate void VDBExpressDataRemoveDelegate(VDBExpressDataSet sender, VDBExpressData data);
}
