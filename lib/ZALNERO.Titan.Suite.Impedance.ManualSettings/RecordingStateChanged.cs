namespace ZALNERO.Titan.Suite.Impedance.ManualSettings
{
    /// <summary>
    /// Raised when a manual tympanogram starts or stops recording.
    /// </summary>
    public delegate void RecordingStateChanged(object sender, bool isRecording);
}
