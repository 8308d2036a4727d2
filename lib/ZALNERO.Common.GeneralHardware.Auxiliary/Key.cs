namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The keys of the audiometer's own keyboard that commands can be bound to. Stored by name.
    /// </summary>
    public enum Key
    {
        LeftArrow,
        RightArrow,
        DownArrow,
        Delete,
        End,
        F1,
        F2,
        F3,
        F4,
    }
}
