namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// One test of a session: its name, ear and stored data.
    /// </summary>
    public interface ITest
    {
        string Name { get; set; }

        /// <summary>The ears the test has data for, numbered as EarSideId: 1 none, 2 left, 3 right, 4 both.</summary>
        int EarSideId { get; set; }

        byte[] Data { get; set; }

        string Settings { get; set; }
    }
}
