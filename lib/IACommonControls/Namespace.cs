namespace IACommonControls
{
}
