// Stand-in for the filter of a Noah client's sessions: the data types whose actions show.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SELDAVEX.Database.NoahDatabaseNext;

namespace NoahStandIn
{
    public class NoahFilter : INoahXFilter, INoahXDataTypes
    {
        private readonly List<INoahXDataType> dataTypes = new List<INoahXDataType>();

        public INoahXDataTypes DataTypes
        {
            get { return this; }
        }

        public void Reset()
        {
            dataTypes.Clear();
        }

        public void Add(INoahXDataType dataType)
        {
            dataTypes.Add(dataType);
        }

        public void AddRange(IEnumerable<INoahXDataType> types)
        {
            dataTypes.AddRange(types);
        }

        /// <summary>
        /// Every action shows while the list is empty; otherwise those of a listed code and format.
        /// </summary>
        internal bool Shows(NoahAction action)
        {
            return dataTypes.Count == 0 || dataTypes.Any(type => type.Code == action.DataType.Code && type.Format == action.DataType.Format);
        }

        public IEnumerator<INoahXDataType> GetEnumerator()
        {
            return dataTypes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
