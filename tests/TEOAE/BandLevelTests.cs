using System.Linq;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    /// <summary>
    /// The echo of an ear (its TE and noise spectra) and the levels of its bands.
    /// </summary>
    public class BandLevelTests
    {
        private static readonly TestLineSetting Band = new TestLineSetting { StartFrequency = 1000, EndFrequency = 1200, ExactStartFrequency = 1000, ExactEndFrequency = 1200, MinSNR = 6 };

        /// <summary>
        /// A test of the one band whose right ear got the spectra: the instrument's 512 point FFT at
        /// 22050 Hz puts its bins 43.07 Hz apart, so bins 24 to 27 (1033.6 to 1162.8 Hz) lie in the band.
        /// </summary>
        private static TETest TestWithSpectra()
        {
            var settings = new TestSettings(false);
            settings.TestLineData.Add(Band.Copy);
            var test = new TETest(settings);
            var oae = new double[256];
            oae[24] = oae[25] = 10;
            oae[26] = oae[27] = 20;
            oae[28] = 40;
            test.SetBulkData(EarSide.Right, new BulkData { samplingRate = 22050, fFTsizeSignalNoise = 512, oaeList = oae, noiseList = new double[256] });
            return test;
        }

        [Fact]
        public void TheSpectraLieOnTheInstrumentsFrequencyBins()
        {
            TETest test = TestWithSpectra();

            Assert.Equal(256, test.RightOaeData.Count);
            Assert.Equal(24 * 22050 / 512.0, test.RightOaeData[24].X, 6);
            Assert.Equal(20, test.RightOaeData[27].Y);
            Assert.False(test.HasData(EarSide.Left));
        }

        [Fact]
        public void ABandWithoutLevelsFromTheInstrumentTakesThePowerMeanOfTheSpectraOverItsEdges()
        {
            TEBandResult levels = TestWithSpectra().GetBandLevels(EarSide.Right, Band);

            Assert.Equal(17.40, levels.Signal, 2);
            Assert.Equal(0, levels.Noise, 6);
            Assert.Equal(17.4, levels.SNR);
        }

        [Fact]
        public void TheLevelsTheInstrumentSendsForABandComeFirst()
        {
            TETest test = TestWithSpectra();
            test.SetBandData(EarSide.Right, new BandData { band = 1, signal = 5, noise = 1 });

            TEBandResult levels = test.GetBandLevels(EarSide.Right, Band);

            Assert.Equal(5, levels.Signal);
            Assert.Equal(4, levels.SNR);
            Assert.Null(test.GetBandLevels(EarSide.Left, Band));
        }
    }
}
