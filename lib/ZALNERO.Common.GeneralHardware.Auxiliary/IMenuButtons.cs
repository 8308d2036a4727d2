namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The menu buttons of an instrument.
    /// </summary>
    public interface IMenuButtons
    {

    }
}
