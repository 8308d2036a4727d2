/*
 * Declares a named combined protocol that groups module protocols, with a file id and a flag for
 * saved changes.
 */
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

        void AddTest(ITestSetup testSetup, int idx);

        /// <summary>
        /// The module passed when created through ICombinedProtocolList, where NullModule means no
        /// single module.
        /// </summary>
        ModuleId ModuleID { get; }
    }
}
