using SELDAVEX.Common.DatabaseInterface;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// One test of a Noah session.
    /// </summary>
    public class NOAHTest : EternalMarshalByRefObject, ITest
    {
        public string Name { get; set; }

        public int EarSideId { get; set; }

        public byte[] Data { get; set; }

        public string Settings { get; set; }
    }
}
