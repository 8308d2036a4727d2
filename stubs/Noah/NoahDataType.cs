// Stand-in for the data type of a Noah action.
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahDataType : INoahXDataType
    {
        public short Code { get; set; }

        public short Format { get; set; }

        public short FormatExt { get; set; }
    }
}
