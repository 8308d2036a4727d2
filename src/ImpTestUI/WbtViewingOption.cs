using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace ImpTestUI
{
  /// <summary>
  /// List of available permutations for displayed parameters on WBT graphs.
  /// </summary>
  [Flags]
  public enum WbtViewingOption
  {
    /// <summary>
    /// Nothing should be displayed.
    /// </summary>
    [Description( "None" )]
    None = 0,
    /// <summary>
    /// Admittance is the only parameter that needs to be displayed.
    /// </summary>
    [Description( "ShowY" )]
    ShowY = 1,
    /// <summary>
    /// Conductance is the only parameter that needs to be displayed.
    /// </summary>
    [Description( "ShowG" )]
    ShowG = 2,
    /// <summary>
    /// Susceptance is the only parameter that needs to be displayed.
    /// </summary>
    [Description( "ShowB" )]
    ShowB = 4,
    /// <summary>
    /// Phase is the only parameter that needs to be displayed.
    /// </summary>
    [Description( "Phase" )]
    Phase = 8,
    /// <summary>
    /// Absorbance is the only parameter that needs to be displayed.
    /// </summary>
    [Description( "Absorbance" )]
    Absorbance = 16
  }
}
