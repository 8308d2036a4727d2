using System.Collections.Generic;

namespace SELDAVEX.Database.NoahDatabaseNext
{
    /// <summary>
    /// A list of Noah data types.
    /// </summary>
    public interface INoahXDataTypes : IEnumerable<INoahXDataType>
    {
        void Add(INoahXDataType dataType);

        void AddRange(IEnumerable<INoahXDataType> dataTypes);
    }
}
