/*
 * Keeps SISI results as a list. Add merges an incoming item whose ear side and frequency are
 * already present into the stored entry's Result instead of appending it. Add, RemoveCurve and
 * RemoveThreshold each end by raising DataSetChanged, whether or not the list changed. The added,
 * removed and result-changed events report the specific item involved.
 */
using System.Collections.Generic;
using System.Linq;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData.DataSets
{
  public class SisiDataSet : List<SisiData>, IDataSet
  {
    public void Add(SisiData toneData)
    {
      // Matching uses both ear side and frequency, so a left-ear 1000 entry and a right-ear 1000
      // entry are kept as separate items.
      SisiData curveData = this.Where(n => n.EarSide == toneData.EarSide)
                                            .FirstOrDefault(n => n.Frequency == toneData.Frequency);
      if (curveData == null)
      {
        base.Add(toneData);
        if (SisiDataAdded != null)
        {
          SisiDataAdded(this, toneData);
        }
      }
      else
      {
        // Only Result is copied across: the passed item is not stored, and the existing entry
        // stays in the list.
        curveData.Result = toneData.Result;
        SisiResultChanged?.Invoke(this, curveData);
      }

      // because curve Data was Changed
      DataSetChanged?.Invoke();
    }

    public bool RemoveCurve(EarSide earSide)
    {
      // Removes just the first entry found for that side, even when the side has entries at
      // several frequencies.
      SisiData curveData = this.Where(n => n.EarSide == earSide).FirstOrDefault();
      if (curveData != null)
      {
        Remove(curveData);
        if (SisiDataRemoved != null)
        {
          SisiDataRemoved(this, curveData);
        }
        DataSetChanged?.Invoke();
        return true;
      }
      DataSetChanged?.Invoke();
      return false;
    }

    public event SisiDataRemovedDelegate SisiDataRemoved;

    public event SisiDataAddedDelegate SisiDataAdded;
    public event SisiResultChangedDelegate SisiResultChanged;

    /// <summary>  
    /// occurs if a parameter changed that effects fitting. for example gain etc  
    /// </summary>  
    public event DataSetChangedDelegate DataSetChanged;

    public bool RemoveThreshold(EarSide earSide, int frequency)
    {
      SisiData curveData = this.Where(n => n.EarSide == earSide && n.Frequency == frequency).FirstOrDefault();
      if (curveData != null)
      {
        // Unlike RemoveCurve, this raises no SisiDataRemoved, only DataSetChanged.
        Remove(curveData);
        DataSetChanged?.Invoke();
        return true;
      }
      DataSetChanged?.Invoke();
      return false;
    }

    /// <summary>
    /// Restores the specified data.
    /// doesn't raise any event. Temporary data
    /// </summary>
    /// <param name="data">The data.</param>
    public void RestoreData(SisiDataSet data)
    {
      for (int i = 0; i < data.Count; i++)
      {
        Add(data[i]);
      }
    }

    /// <summary>
    /// Called when session loaded.
    /// </summary>
    public void ResetEvents()
    {
      // Clears only the item-level subscribers; DataSetChanged handlers stay attached.
      SisiDataAdded = null;
      SisiDataRemoved = null;
      SisiResultChanged = null;
    }
  }
}
