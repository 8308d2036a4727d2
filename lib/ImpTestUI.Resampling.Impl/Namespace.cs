namespace ImpTestUI.Resampling.Impl
{
}
