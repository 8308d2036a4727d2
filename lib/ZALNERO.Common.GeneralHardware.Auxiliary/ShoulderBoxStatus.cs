namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The state of the shoulder box.
    /// </summary>
    public enum ShoulderBoxStatus
    {
    }
}
