namespace ZALNERO.Common.GeneralHardware.Auxiliary
{
    /// <summary>
    /// The texts the F3 key of the hand-held unit can show, by their instrument numbers.
    /// </summary>
    public enum TitanF3Text : short
    {
        /// <summary>No text.</summary>
        Empty = 0,

        /// <summary>"Start".</summary>
        Start = 1,

        /// <summary>"Stop".</summary>
        Stop = 2
    }
}
