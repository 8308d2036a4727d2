using System;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// MldDataAdded Delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="toneData"></param>
    public delegate void MldDataAddedDelegate(MldDataSet sender, MLDData toneData);

    /// <summary>
    /// MldDataRemoved delegate
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="toneData"></param>
    public delegate void MldDataRemovedDelegate(MldDataSet sender, MLDData toneData);
}
