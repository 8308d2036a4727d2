using System;
using System.Collections.Generic;
using SELDAVEX.Common.DatabaseInterface;

namespace Tests.Print
{
    /// <summary>
    /// A session with one test, made on a given device, for the print tests.
    /// </summary>
    internal class FakeSession : ISession
    {
        private readonly IHardwareInfo hardwareInfo;

        public FakeSession(ModuleId moduleId, DateTime createDate, IHardwareInfo hardwareInfo)
        {
            ModuleId = moduleId.ToGuid();
            CreateDate = createDate;
            this.hardwareInfo = hardwareInfo;
        }

        public string Name { get; set; }

        public Guid ModuleId { get; set; }

        public DateTime CreateDate { get; set; }

        public IProtocol Protocol => null;

        public IEnumerable<ITest> Tests { get; } = new ITest[] { new FakeTest() };

        public string ScreenerName => null;

        public IExaminer Examiner => null;

        public string Image { get; set; }

        public string Report { get; set; }

        public T GetInstance<T>() where T : class => null;

        public IHardwareInfo GetHardwareInfo() => hardwareInfo;

        public void EmbedMetaDataInProtocolSettings()
        {
        }

        public void Save(bool isLogging = true)
        {
        }

        public void Delete()
        {
        }

        private class FakeTest : ITest
        {
            public string Name { get; set; }

            public int EarSideId { get; set; }

            public byte[] Data { get; set; }

            public string Settings { get; set; }
        }
    }
}
