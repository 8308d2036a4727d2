namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// One test of a session: its name, ear and stored data.
    /// </summary>
    public interface ITest
    {
        string Name { get; set; }

        EarSideId EarSideId { get; set; }

        byte[] Data { get; set; }

        string Settings { get; set; }
    }
}
