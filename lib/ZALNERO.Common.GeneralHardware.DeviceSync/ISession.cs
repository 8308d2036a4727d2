/*
 * Declares one module's recorded session on a side, with its XML setup and its list of test data.
 */
using System.Collections.Generic;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The session of an instrument.
    /// </summary>
    public interface ISession
    {
        ModuleId ModuleId { get; }

        Side Side { get; }

        XmlElement Setup { get; }

        IList<ITestData> TestData { get; }
    }
}
