/*
 * Mutable containers for a session and its tests. The session holds name, module, protocol,
 * metadata bytes, creation date and report text. Each test holds its name, raw data bytes and
 * settings XML text.
 */
namespace SoltaRia.Dto
{
    using System;
    using System.Collections.Generic;
    using Enums;

	public class SessionDTO
    {
        public string Name { get; set; }

        public ModuleId ModuleId { get; set; }

        public ProtocolDTO Protocol { get; set; }

        public byte[] MetaData { get; set; }

        public DateTime CreateDate { get; set; }

        public IEnumerable<TestDTO> Tests { get; set; }

        public string Report { get; set; }
    }

    public class TestDTO
    {
        public string Name { get; set; }

        public byte[] Data { get; set; }

        public string Settings { get; set; }
    }
}
