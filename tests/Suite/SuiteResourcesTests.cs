using Xunit;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace Tests.Suite
{
    public class SuiteResourcesTests
    {
        [Fact]
        public void TheSuiteResourcesHoldTheirStringsAndImages()
        {
            Assert.Equal("AboutSuiteName", Resources.AboutSuiteName);
            Assert.NotNull(Resources.Attention);
        }
    }
}
