namespace ZALNERO.Common.GeneralHardware.Common.RecordingParameters
{
}
