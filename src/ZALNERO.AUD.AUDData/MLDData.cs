using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using System;

namespace ZALNERO.AUD.AUDData
{
    /// <summary>
    /// MLDDataChanged Delegate
    /// </summary>
    /// <param name="mldData"></param>
    public delegate void MldDataChangedDelegate(MLDData mldData);
}
