namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// Tells that the shoulder box button was pushed, with the button's code.
    /// </summary>
    public delegate void ShoulderBoxButtonPushedDeletage(int buttonArg);
}
