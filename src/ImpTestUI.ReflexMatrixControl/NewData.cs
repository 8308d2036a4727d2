namespace ImpTestUI.ReflexMatrixControl
{
  /// <summary>
  /// Update new a and s values, refer to <see cref="ImpTestUI.ReflexMatrixControl.ReflexModel.NewaSData"/> for specific implementation.
  /// </summary>
  /// <param name="a">Average of a values</param>
  /// <param name="s">Average of s values</param>
  public delegate void NewData( string a, string s );
}
