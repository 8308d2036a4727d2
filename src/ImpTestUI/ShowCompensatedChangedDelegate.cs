namespace ImpTestUI
{
  /// <summary>
  /// Attend to change in compensated data
  /// </summary>
  /// <param name="showCompensated">If true, compensated data will be shown otherwise uncompensated data</param>
  public delegate void ShowCompensatedChangedDelegate( bool showCompensated );
}
