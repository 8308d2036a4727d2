namespace ImpTestUI.ReflexMatrixControl
{
  /// <summary>
  /// Start and prepare UI for manual testing.
  /// </summary>
  public delegate void StartManualTest();
}
