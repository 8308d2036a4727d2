namespace IACommonControls.ControlsExtensions
{
}
