using System.Collections.Generic;
using System.Linq;
using ZALNERO.AUD.AUDCommon.Enums;

namespace ZALNERO.AUD.AUDData.DataSets
{
  /// <summary>
  /// Class that holds a list of <see cref="QuickSinData"/>.
  /// </summary>
  public class QuickSinDataSet : List<QuickSinData>, IDataSet
  {
    /// <summary>
    /// Adds an item to the current Set.
    /// </summary>
    /// <param name="quickSinData"></param>
    public void Add(QuickSinData quickSinData)
    {
      // Subscribing before adding means the set sees SNR changes at once.
      quickSinData.SnrChanged += QuickSinDataSnrChanged;
      base.Add(quickSinData);
      if (QuickSinDataAdded != null)
      {
        QuickSinDataAdded(this, quickSinData);
      }
    }

    /// <summary>  
    /// Can be used to notify that the dataset changed. For example to modify the parameters in real time.  
    /// </summary>  
    /// <param name="snr"></param>  
    /// <param name="snrAided"></param>  
    private void QuickSinDataSnrChanged(double snr, double snrAided)
    {
      // do not notify if item has been deleted by delete threshold
      if (snr == int.MinValue && snrAided == int.MinValue)
      {
        // Both values at int.MinValue mean the item's threshold was deleted, so no change is
        // reported.
        return;
      }
      DataSetChanged?.Invoke();
    }

    /// <summary>
    /// Occurs when a new <see cref="QuickSinData"/> added.
    /// </summary>
    public event QuickSinDataAddedDelegate QuickSinDataAdded;

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(QuickSinDataSet data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        // Clearing the item's handlers before Add keeps each restored item at one subscription.
        data[i].ResetEvent();
        Add(data[i]);
      }
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      foreach (QuickSinData item in this)
      {
        item.ResetEvent();
      }
      // DataSetChanged subscribers survive a session load; only the added event is cleared.
      QuickSinDataAdded = null;
    }

    public bool HasData()
    {
      // An empty set has no data.
      return this.Any(d => d.HasData);
    }
  }
}
