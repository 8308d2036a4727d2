namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The instrument a session was recorded with.
    /// </summary>
    public interface IHardwareInfo
    {
        string Name { get; }

        /// <summary>The text that tells this instrument from others of its kind.</summary>
        string UniqueId { get; }
    }
}
