using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// SisiDataAdded delegate.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="sisiData">The added data.</param>
    public delegate void SisiDataAddedDelegate(SisiDataSet sender, SisiData sisiData);

    /// <summary>
    /// SisiDataRemoved delegate.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="sisiData">The removed data.</param>
    public delegate void SisiDataRemovedDelegate(SisiDataSet sender, SisiData sisiData);

    /// <summary>
    /// The SisiResultChangedDelegate.
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="sisiData">The removed data.</param>
    public delegate void SisiResultChangedDelegate(SisiDataSet sender, SisiData sisiData);
}
