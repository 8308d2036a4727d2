namespace PrintCommon.OverlayData
{
}
