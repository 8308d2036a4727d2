using System.IO;

namespace ZALNERO.Common.DatabaseInterface
{
    /// <summary>
    /// A test of the older database interface: its name, settings and data as a stream.
    /// </summary>
    public interface ITest
    {
        string Name { get; set; }

        string TestSettings { get; set; }

        Stream Data { get; set; }

        /// <summary>Reads the stored test again.</summary>
        void Reload();

        void Save();

        /// <summary>Stores the data compressed from the next save on.</summary>
        void ActivateCompressedData();
    }
}
