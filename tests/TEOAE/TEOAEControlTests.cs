/*
 * Checks that TEOAEControl keeps the bands of the settings it was built on and writes them back on
 * OK. The lines are cleared after construction, yet OnOK restores the five default centre bands
 * with the first band's changed MinSNR, mandatory flag and exact start frequency.
 */
using ZALNERO.TEOAE.TESettingsUI;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    public class TEOAEControlTests
    {
        [Fact]
        public void TheSettingsPanelShowsATestsCentreBandsAndWritesThemBackOnOk()
        {
            var settings = new TestSettings(false) { Name = "TE" };
            settings.CreateDefault();
            settings.TestLineData[0].MinSNR = 10;
            settings.TestLineData[0].Mandatory = true;

            using (var control = new TEOAEControl(settings, false, false, false, false))
            {
                settings.TestLineData.Clear();

                Assert.True(control.OnOK());
            }

            Assert.Equal(5, settings.TestLineData.Count);
            Assert.Equal(new[] { 1000, 1500, 2000, 3000, 4000 }, settings.TestLineData.ConvertAll(line => line.CenterFrequency));
            Assert.Equal(10, settings.TestLineData[0].MinSNR);
            Assert.True(settings.TestLineData[0].Mandatory);
            Assert.Equal(840, settings.TestLineData[0].ExactStartFrequency);
        }
    }
}
