namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The sides a session holds data for, as flags: Left | Right is Both.
    /// </summary>
    public enum Side
    {

        /// <summary>The left ear (the same as Left).</summary>
        left = Left,

        /// <summary>The right ear (the same as Right).</summary>
        right = Right,
        /// <summary>Left.</summary>
        Left = 1,

        /// <summary>Right.</summary>
        Right = 2,

        /// <summary>Both ears (the same as Both).</summary>
        both = Both,

        /// <summary>Both ears.</summary>
        Both = 3,

        /// <summary>No valid side.</summary>
        error = 4
    }
}
