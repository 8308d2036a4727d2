namespace SoltaRia.DependenciesCloned.AUDData.Aud
{
    /// <summary>
    /// Both = 3 is Left | Right as bit flags, though the enum is not marked with FlagsAttribute.
    /// </summary>
    public enum ActEarSide
    {
        Undefined = 0,
        Left = 1,
        Right = 2,
        Both = 3
    }

    /// <summary>
    /// Undefined is -1 so that 0 can mean Heard; a zero-initialised field therefore reads as Heard,
    /// not unset.
    /// </summary>
    public enum ActThresholdStatus
    {
        /// <summary>
        /// Threshold status is not set
        /// </summary>
        Undefined = -1,
        /// <summary>
        /// Sound was heard
        /// </summary>
        Heard = 0,
        /// <summary>
        /// Sound was not heard; distinct from NoReaction below.
        /// </summary>
        NotHeard = 1,
        /// <summary>
        /// No Reaction
        /// </summary>
        NoReaction = 2,
        /// <summary>
        /// sound was heard in center
        /// </summary>
        HeardCenter = 3,
        /// <summary>
        /// sound was heard in the right ear
        /// </summary>
        HeardRight = 4,
        /// <summary>
        /// sound was heard in the left ear
        /// </summary>
        HeardLeft = 5,
        /// <summary>
        /// could not test
        /// </summary>
        CouldNotTest = 6,
        /// <summary>
        /// did not test
        /// </summary>
        DidNotTest = 7,
    }
}
