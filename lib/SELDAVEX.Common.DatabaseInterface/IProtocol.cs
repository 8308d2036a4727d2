using System;

namespace SELDAVEX.Common.DatabaseInterface
{
    /// <summary>
    /// The protocol a session was run with; its settings are stored as bytes.
    /// </summary>
    public interface IProtocol
    {
        Guid UniqueId { get; set; }

        Guid ModuleId { get; set; }

        string Name { get; set; }

        byte[] Settings { get; set; }
    }
}
