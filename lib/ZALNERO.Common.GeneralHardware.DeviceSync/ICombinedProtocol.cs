using System.Collections.Generic;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The combined protocol of an instrument.
    /// </summary>
    public interface ICombinedProtocol
    {
        string Name { get; set; }

        bool ChangesSaved { get; }

        IProtocol AddProtocol(ModuleId moduleId);

        IList<IProtocol> Protocols { get; }

        void Delete();

        string ToString();

        int FileId { get; set; }

        byte[] MetaData { get; set; }

        bool OnHardware { get; set; }

        XmlDocument XmlDocument { get; }

        bool Equals(object obj);

        int GetHashCode();

        void AddTest(ITestSetup testSetup, int idx);

        ModuleId ModuleID { get; }
    }
}
