namespace ImpTestUI.ReflexMatrixControl
{
  /// <summary>
  /// Update main graph title
  /// </summary>
  /// <param name="pressure">Ambient or ear canal pressure</param>
  /// <param name="probeToneFreq">Probing frequency</param>
  public delegate void UpdateMainGraphTitle( string pressure, string probeToneFreq );
}
