/*
 * Declares a session kept in raw form: module, protocol name, date, side, a result text, the test
 * data as strings and a byte payload.
 */
using System;
using System.Numerics;
using System.Xml.Linq;
using SELDAVEX.Common.DatabaseInterface;

namespace ZALNERO.Common.GeneralHardware.DeviceSync
{
    /// <summary>
    /// The xml session of an instrument.
    /// </summary>
    public interface IXmlSession
    {
        ModuleId ModuleId { get; }

        string ProtocolName { get; }

        DateTime CreateDate { get; }

        Side Side { get; }

        string Result { get; }

        string[] TestData { get; }

        byte[] Data { get; }
    }
}
