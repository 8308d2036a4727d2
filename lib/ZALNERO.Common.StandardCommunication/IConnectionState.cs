namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// The quality of a wireless link, from the delays of its commands.
    /// </summary>
    public interface IConnectionState
    {
        /// <summary>Gets or sets the link state, 0 (good) to 1 (lost).</summary>
        float StateValue { get; set; }

        /// <summary>Starts a new averaging period.</summary>
        void ResetStateValue();

        /// <summary>Adds the delay of a command in milliseconds.</summary>
        void IncreaseDelaySum(long val);

        /// <summary>Adds to the number of commands averaged.</summary>
        void IncrementSumCount(int val);
    }
}
