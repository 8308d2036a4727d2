namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells the new shoulder box state.
    /// </summary>
    public delegate void ShoulderBoxStatusDelegate(ShoulderBoxStatus shoulderBoxStatus);
}
