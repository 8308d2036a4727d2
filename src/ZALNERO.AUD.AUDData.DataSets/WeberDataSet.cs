using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds a list of <see cref="WeberData"/>.
  /// </summary>
  public class WeberDataSet : List<WeberData>, IDataSet
  {
    /// <summary>
    /// Adds an item to the current Set.
    /// </summary>
    /// <param name="weberData"></param>
    public void Add(WeberData weberData)
    {
      // Order: store, announce, subscribe to the item's changes, then report the set change.
      base.Add(weberData);
      if (WeberDataAdded != null)
      {
        WeberDataAdded(this, weberData);
      }
      weberData.WeberDataChanged += WeberDataWeberDataChanged;
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
    }

    private void WeberDataWeberDataChanged(WeberData sender, WeberDataChangeType weberDataChangeType, WeberPoint weberPoint)
    {
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
    }

    public bool RemoveCurve(int frequency)
    {
      // Finds the first item holding a threshold at that frequency and removes the whole item, not
      // just that threshold.
      WeberData curveData = this.Where(n => n.FindThreshold(frequency) != null).FirstOrDefault();
      if (curveData != null)
      {
        Remove(curveData);
        if (WeberDataRemoved != null)
        {
          WeberDataRemoved(this, curveData);
        }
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
    /// Occurs when a <see cref="WeberData"/> is removed.
    /// </summary>
    public event WeberDataRemovedDelegate WeberDataRemoved;

    /// <summary>
    /// Occurs when a new <see cref="WeberData"/> added.
    /// </summary>
    public event WeberDataAddedDelegate WeberDataAdded;

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    public bool RemoveThreshold(int frequency)
    {
      // Only the first item is searched; an empty set returns false but DataSetChanged still
      // fires.
      bool isRemoved = Count > 0 ? this[0].RemoveThreshold(frequency) : false;
      if (DataSetChanged != null)
      {
        DataSetChanged();
      }
      return isRemoved;
    }

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(WeberDataSet data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        // Clearing the item's handlers first keeps Add from subscribing it a second time.
        data[i].ResetEvent();
        Add(data[i]);
      }
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      foreach (WeberData item in this)
      {
        item.ResetEvent();
      }
      // DataSetChanged is kept; only the add and remove events and item handlers are cleared.
      WeberDataAdded = null;
      WeberDataRemoved = null;
    }
  }
}
