using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;
using System.Collections.Generic;
using System.Drawing;

// Delegate(s)
namespace ImpTestUI
{
  /// <summary>
  /// Show WBA examples for male, female and others
  /// </summary>
  /// <param name="condition"></param>
  /// <param name="data"></param>
  /// <param name="color"></param>
  public delegate void ShowWbaExampleDataDelegate( WBAExampleCondition condition, List<XYPoint> data, Color color );
}
