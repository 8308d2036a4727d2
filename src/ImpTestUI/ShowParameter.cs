namespace ImpTestUI
{
  /// <summary>
  /// Defines the type of the parameters to show on the 1st and 2nd graphs in the L&amp;R reflexes form
  /// </summary>
  public enum ShowParameter
  {
    /// <summary>
    /// The 90th versus 10th percentile normative data referred to as the "95% probability of a wet
    /// ear"
    /// </summary>
    Normdata9010 = 1,

    /// <summary>
    /// The 95th versus 5th percentile normative data referred to as the "90% probability of a wet
    /// ear"
    /// </summary>
    Normdata955,

    /// <summary>
    /// Both Left (blue-violet) and Right (red-orange) ears on the 1st graph
    /// </summary>
    Overlay1,

    /// <summary>
    /// Both Left (blue-violet) and Right (red-orange) ears on the 2nd graph
    /// </summary>
    Overlay2
  }
}
