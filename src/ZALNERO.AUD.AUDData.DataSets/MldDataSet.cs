using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Classs that holds a set of <see cref="MLDData"/>.
  /// </summary>
  public class MldDataSet : List<MLDData>, IDataSet
  {
    /// <summary>
    /// Adds an item to the current Set.
    /// </summary>
    /// <param name="mldData"></param>
    public void Add(MLDData mldData)
    {
      // Order: store, announce the item, subscribe to its changes, then report the set change.
      base.Add(mldData);
      if (MldDataAdded != null)
      {
        MldDataAdded(this, mldData);
      }
      mldData.DataChanged += MLDDataDataChanged;
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
    }

    /// <summary>
    /// Any change in a single item counts as a change of the whole set.
    /// </summary>
    private void MLDDataDataChanged(MLDData mldData)
    {
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
    }

    public bool RemoveCurve(int frequency)
    {
      // Frequency alone identifies an entry; only the first match is removed.
      MLDData curveData = this.FirstOrDefault(n => n.Frequency == frequency);
      if (curveData != null)
      {
        Remove(curveData);
        if (MldDataRemoved != null)
        {
          MldDataRemoved(this, curveData);
        }
        if (DataSetChanged != null)
        {
          DataSetChanged();
        }
        return true;
      }
      // DataSetChanged fires even when no curve matched the frequency.
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
      return false;
    }

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(MldDataSet data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        // Handlers are cleared before Add so a restored item is subscribed to this set only once.
        data[i].ResetEvent();
        Add(data[i]);
      }
    }

    /// <summary>
    /// Occurs when a <see cref="MLDData"/> is removed.
    /// </summary>
    public event MldDataRemovedDelegate MldDataRemoved;

    /// <summary>
    /// Occurs when a new <see cref="MLDData"/> added.
    /// </summary>
    public event MldDataAddedDelegate MldDataAdded;

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    public bool RemoveThreshold(int frequency, MLDSignal mldSignal)
    {
      // The entry stays in the set; only the threshold for the given signal is deleted from it.
      MLDData curveData = this.FirstOrDefault(n => n.Frequency == frequency);
      if (curveData != null)
      {
        curveData.DeleteThreshold(mldSignal);
        if (DataSetChanged != null)
        {
          DataSetChanged();
        }
        return true;
      }
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
      return false;
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      foreach (MLDData item in this)
      {
        item.ResetEvent();
      }
      // Item events and the set's add and remove events are cleared, while DataSetChanged is kept.
      MldDataRemoved = null;
      MldDataAdded = null;
    }
  }
}
