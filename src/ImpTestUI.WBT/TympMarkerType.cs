namespace ImpTestUI.WBT
{
  /// <summary>
  /// Specifies the marker type of current tympanometry line
  /// </summary>
  public enum TympMarkerType
  {
    /// <summary>
    /// Marker of the line with higher pressure
    /// </summary>
    Upper = 0,
    /// <summary>
    /// Marker of the line with lower pressure
    /// </summary>
    Lower = 1
  }
}
