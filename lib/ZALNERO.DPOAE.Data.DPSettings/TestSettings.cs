using System;

namespace ZALNERO.DPOAE.Data.DPSettings
{
    /// <summary>
    /// A named test of a protocol and its settings.
    /// </summary>
    public class TestSettings : ICloneable
    {
        public TestSettings()
        {
            TestName = string.Empty;
            CommonSettings = new CommonSettings();
        }

        /// <summary>
        /// A new, not yet configured test of the kind: no points yet.
        /// </summary>
        public TestSettings(DPCommon.TestType testType)
            : this()
        {
            CommonSettings.TestType = testType;
        }

        public string TestName { get; set; }

        public CommonSettings CommonSettings { get; set; }

        /// <summary>
        /// A deep copy.
        /// </summary>
        public object Clone()
        {
            return new TestSettings { TestName = TestName, CommonSettings = CommonSettings?.Copy };
        }

        /// <summary>
        /// Equal to a test with the same name and the same settings.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TestSettings other) || other.TestName != TestName)
            {
                return false;
            }

            return ReferenceEquals(other.CommonSettings, CommonSettings)
                || (other.CommonSettings != null && CommonSettings != null && other.CommonSettings.ToXml() == CommonSettings.ToXml());
        }

        public override int GetHashCode()
        {
            return TestName?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return TestName;
        }
    }
}
