namespace ZALNERO.Common.StandardCommunication
{
    /// <summary>
    /// Where a measured value lies against its limits.
    /// </summary>
    public enum ErrorRange
    {
        /// <summary>Exceeded Maximum.</summary>
        ExceededMaximum,

        /// <summary>Exceeded Minimum.</summary>
        ExceededMinimum,

        /// <summary>High.</summary>
        High,

        /// <summary>Low.</summary>
        Low,

        /// <summary>Normal.</summary>
        Normal,

        /// <summary>Max.</summary>
        Max,

        /// <summary>Min.</summary>
        Min,

        /// <summary>Too low (the same as <see cref="Low"/>).</summary>
        ToLow = Low,

        /// <summary>Too high (the same as <see cref="High"/>).</summary>
        ToHigh = High
    }
}
