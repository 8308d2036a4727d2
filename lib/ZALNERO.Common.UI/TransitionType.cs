namespace ZALNERO.Common.UI
{
    /// <summary>
    /// How a <see cref="ContentFrame"/> moves from one shown control to the next.
    /// </summary>
    public enum TransitionType
    {
        /// <summary>The old view fades out slowly at the start and the end, fast in the middle.</summary>
        EaseInEaseOut,
    }
}
