/*
 * Holds one predictor view entry: an age category, a condition that starts as Normal, and Show and
 * Print flags that start true and false. Clone copies all four into a new item.
 */
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
  public class WBAPredictorViewItem
  {
    public AgeCategory Age;
    public WBCondition Condition = WBCondition.Normal;
    public bool Show = true;
    public bool Print = false;

    public WBAPredictorViewItem Clone()
    {
      WBAPredictorViewItem item = new WBAPredictorViewItem
      {
        Age = Age,
        Condition = Condition,
        Show = Show,
        Print = Print
      };
      return item;
    }
  }
}
