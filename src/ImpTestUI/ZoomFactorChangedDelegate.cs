// Delegate(s)
namespace ImpTestUI
{
  /// <summary>
  /// Update zoom factor for monitor
  /// </summary>
  /// <param name="zoomFactor"></param>
  public delegate void ZoomFactorChangedDelegate( double zoomFactor );
}
