namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The push button of the shoulder box.
    /// </summary>
    public interface IShoulderBoxButton
    {
        /// <summary>Raised when the button is pushed, with the button's code.</summary>
        event ShoulderBoxButtonPushedDeletage ShoulderBoxButtonPushed;
    }
}
