using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.DPOAE.Data.DPSettings;

namespace ZALNERO.DPOAE.Data.DPTestData
{
    /// <summary>
    /// The results of one test of a session: Data[0] the right ear's, Data[1] the left ear's.
    /// Stored as a test of the database session (a Test document, as the instrument's transferred
    /// sessions hold their tests), with the results of the ears measured only.
    /// </summary>
    [XmlRoot("Test")]
    public class TestRecord
    {
        public TestRecord()
        {
            Data = new List<RecordedData>();
        }

        /// <summary>
        /// An empty record of the test for both ears, each with its own copy of the settings.
        /// </summary>
        public TestRecord(string testName, CommonSettings rightSettings, CommonSettings leftSettings)
            : this()
        {
            TestName = testName;
            Data.Add(new RecordedData(EarSide.Right, rightSettings.Copy));
            Data.Add(new RecordedData(EarSide.Left, leftSettings.Copy));
        }

        public string TestName { get; set; }

        public List<RecordedData> Data { get; set; }

        /// <summary>
        /// The settings of the first ear's result.
        /// </summary>
        [XmlIgnore]
        public CommonSettings Settings => Data.FirstOrDefault()?.Settings;

        /// <summary>
        /// The result of the ear, or null.
        /// </summary>
        public RecordedData GetData(EarSide side)
        {
            return Data.FirstOrDefault(data => data.Measured.Earside == side);
        }

        /// <summary>
        /// Whether the ear has results (either ear for Both).
        /// </summary>
        public bool HasData(EarSide side)
        {
            return Data.Any(data => (side == EarSide.Both || data.Measured.Earside == side) && data.HasData);
        }

        /// <summary>
        /// The record as stored: the results of the ears that have any.
        /// </summary>
        public byte[] ToXml()
        {
            return DpXml.ToBytes(new TestRecord { TestName = TestName, Data = Data.Where(data => data.HasData).ToList() });
        }

        /// <summary>
        /// The record a stored test holds, with a result for each ear: the ears' results that
        /// have points, right before left, and an empty one (with the other ear's settings) for
        /// an ear without.
        /// </summary>
        public static TestRecord FromXml(byte[] xml)
        {
            TestRecord stored = DpXml.Read<TestRecord>(xml);
            List<RecordedData> measured = stored.Data.Where(data => data.HasData).ToList();
            CommonSettings settings = measured.Select(data => data.Settings).FirstOrDefault() ?? stored.Data.Select(data => data.Settings).FirstOrDefault() ?? new CommonSettings();
            stored.Data = new[] { EarSide.Right, EarSide.Left }
                .Select(side => measured.FirstOrDefault(data => data.Measured.Earside == side) ?? new RecordedData(side, settings.Copy))
                .ToList();
            return stored;
        }

        /// <summary>
        /// The points of the ear at which the DP was found.
        /// </summary>
        public int TotalPassedCount(EarSide side)
        {
            return GetData(side)?.PassedCount ?? 0;
        }
    }
}
