namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The sides a session holds data for.
    /// </summary>
    public enum Side
    {
        /// <summary>Left.</summary>
        Left,

        /// <summary>Right.</summary>
        Right,

        /// <summary>The left ear (the same as Left).</summary>
        left = Left,

        /// <summary>The right ear (the same as Right).</summary>
        right = Right,

        /// <summary>Both ears.</summary>
        Both = 2,

        /// <summary>Both ears (the same as Both).</summary>
        both = Both,

        /// <summary>No valid side.</summary>
        error = 3
    }
}
