namespace ImpTestUI.ReflexMatrixControl
{
  /// <summary>
  /// Display modes for applicaton. Determines which controls are visible on page/form.
  /// </summary>
  /// <remarks>
  /// As of 2019-08-21, display modes are not strictly followed. View manupulations post <see cref="DisplayMode.SmallPlus"/> does not necessarily hide views that modifications of 
  /// <see cref="DisplayMode.Medium"/> and on-wards should and show controls that <see cref="DisplayMode.Medium"/> and on-wards should. This inconstancy occurs when sizing is poor.
  /// It is recommended that this ordering is strictly followed.
  /// </remarks>
  public enum DisplayMode
  {
    /// <summary>
    /// Display all controls, including post-deployment controls, e.g. ear color selector, etc.
    /// Primarily targeted for lab use.
    /// </summary>
    DisplayAll,

    /// <summary>
    /// Below minimum layout display. No controls have visibility and are positioned in middle of form.
    /// </summary>
    Small,

    /// <summary>
    /// Below standard tablet display. Only display main reflex graph.
    /// </summary>
    SmallPlus,

    /// <summary>
    /// Standard tablet display. Show main reflex graph, control buttons, and listbox. Easy-view form not available.
    /// </summary>
    Medium,

    /// <summary>
    /// Standard tablet display; additional space for easy-view form. 
    /// Show main reflex graph, control buttons, listbox, and easy-view form.
    /// </summary>
    MediumPlus,

    /// <summary>
    /// Standard laptop display: stimulus roving and multi ear reflex display form.
    /// Show all post-deployment level controls, e.g. graphs, control buttons, easy-view form, etc.
    /// </summary>
    Large
  }
}
