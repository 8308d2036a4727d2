using System;
using System.Collections.Generic;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
    /// <summary>
    /// An AUD ToneDatarface. Tone data stored in any ToneDataset implementing IToneDataSet
    /// can be easily accessed through this interface.
    /// </summary>
    public interface IToneDataSet : IEnumerable<ToneData>
    {
        /// <summary>
        /// Fired when curve have been added.
        /// </summary>
        event ToneDataAddedDelegate ToneDataAdded;

        /// <summary>
        /// Fired when the ToneDataSet has changed.
        /// </summary>
        event ToneDataSetChangedDelegate ToneDataSetChanged;

        /// <summary>
        /// Fired when curves is to be removed.
        /// </summary>
        event ToneDataRemovedDelegate ToneDataRemoved;

        /// <summary>
        /// Forwords the threshold added event.
        /// </summary>
        event TonePointAddedDelegate TonePointAdded;

        /// <summary>
        /// Forwords the event when a threshold has changed.
        /// </summary>
        event TonePointChangedDelegate TonePointChanged;

        /// <summary>
        /// Fired when a threshold is removed.
        /// </summary>
        /// <param name="toneData">The tone data</param>
        /// <param name="tonePoint">The tone point</param>
        event TonePointRemovedDelegate TonePointRemoved;

        /// <summary>
        /// PTA_AC value changed event.
        /// </summary>
        event PTAChangedDelegate PTA_AC_Changed;

        /// <summary>
        /// PTA_BC value changed event.
        /// </summary>
        event PTAChangedDelegate PTA_BC_Changed;
        
             
        /// <summary>
        /// Get a reference to the tone curve for unmasked air conduction threshold for PTA.
        /// </summary>
        List<TonePoint> GetTonePointsForPTA_AC(EarSide earSide);
    }


	/// <summary>
	/// PTAChanged Delegate
	/// </summary>
	public delegate void PTAChangedDelegate(EarSide earSide, double ptaValue);

	/// <summary>
	/// ROSER changed delegate.
	/// </summary>
	public delegate void RoserChangedDelegate(EarSide earSide, double ptaValue);
}
