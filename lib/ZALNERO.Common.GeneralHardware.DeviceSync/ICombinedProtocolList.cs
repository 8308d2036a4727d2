using System.Collections.Generic;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The combined protocol list of an instrument.
    /// </summary>
    public interface ICombinedProtocolList
    {
        int Count { get; }

        void Load();

        bool Contains(string name);

        ICombinedProtocol NewCombinedProtocol(string name);

        /// <summary>Adds a combined protocol of a module (NullModule: of no single module).</summary>
        ICombinedProtocol NewCombinedProtocol(string name, ModuleId module);

        void RemoveCombinedProtocol(int index);

        void Swap(int combinedProtocol1Index, int combinedProtocol2Index);

        void Save();

        IEnumerable<ICombinedProtocol> Protocols { get; }
    }
}
