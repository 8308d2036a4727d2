namespace ImpTestUI.ReflexMatrixControl
{
  /// <summary>
  /// Attempt closing Zoom form, if zoom form is open. Refer to <see cref="ImpTestUI.ReflexMatrixControl.ReflexModel.CloseZoomForm"/> for specific implementation.
  /// </summary>
  public delegate void CloseZoomForm();
}
