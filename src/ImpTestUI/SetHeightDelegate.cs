// Delegate(s)
namespace ImpTestUI
{
  /// <summary>
  /// Set the height of the panel delegate
  /// </summary>
  /// <param name="h"></param>
  public delegate void SetHeightDelegate( int h );
}
