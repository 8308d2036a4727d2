namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The led group of an instrument.
    /// </summary>
    public interface ILedGroup
    {

    }
}
