using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds a list of <see cref="VDBExpressData"/>.
  /// </summary>
  public class VDBExpressDataSet : List<VDBExpressData>, IDataSet
  {
    /// <summary>
    /// Adds an item to the current Set.
    /// </summary>
    /// <param name="data"></param>
    public void Add(VDBExpressData data)
    {
      // The handler is attached before the item is in the list, so the set hears SNR changes from
      // the moment it owns the item.
      data.SnrChanged += VDBExpressDataSnrChanged;
      base.Add(data);
      VDBExpressDataAdded?.Invoke(this, data);
    }

    /// <summary>  
    /// Can be used to notify that the dataset changed. For example to modify the parameters in real time.  
    /// </summary>  
    /// <param name="snr"></param>  
    /// <param name="snrAided"></param>  
    private void VDBExpressDataSnrChanged(double snr, double snrAided)
    {
      // do not notify if item has been deleted by delete threshold
      if (snr == int.MinValue && snrAided == int.MinValue)
      {
        // Both values at int.MinValue mark an item whose threshold was deleted, and that must not
        // count as a change.
        return;
      }
      DataSetChanged?.Invoke();
    }

    /// <summary>
    /// Occurs when a new <see cref="VDBExpressData"/> added.
    /// </summary>
    public event VDBExpressDataAddedDelegate VDBExpressDataAdded;

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(VDBExpressDataSet data)
    {
      // Each restored item is first cleared of its own handlers so that Add attaches this set's
      // handler exactly once.
      for (int i = 0; i < data.Count; i++)
      {
        data[i].ResetEvent();
        Add(data[i]);
      }
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      foreach (VDBExpressData item in this)
      {
        item.ResetEvent();
      }
      // Only the added event is cleared; DataSetChanged subscribers stay attached across a session
      // load.
      VDBExpressDataAdded = null;
    }

    public bool HasData()
    {
      // An empty set has no data.
      return this.Any(d => d.HasData);
    }
  }
}
