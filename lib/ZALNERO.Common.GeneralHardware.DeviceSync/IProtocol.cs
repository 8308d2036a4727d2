/*
 * Declares a module's protocol: its XML setup element and the test setups added by id, while Clone
 * returns an untyped object.
 */
using System.Collections.Generic;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The protocol of an instrument.
    /// </summary>
    public interface IProtocol
    {
        ModuleId ModuleId { get; }

        XmlElement Setup { get; }

        ITestSetup AddTest(int id);

        IList<ITestSetup> TestSetups { get; }

        object Clone();
    }
}
