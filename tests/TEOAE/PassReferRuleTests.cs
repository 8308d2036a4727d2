/*
 * Checks how an ear's pass or refer result follows from its band levels and end counts. EndedTest
 * builds default screening settings, lets each case change them, gives the right ear per-band
 * signal and noise levels, and then gives it the end data. Each case then reads GetScreenerResult,
 * IsBandPassed or GetBand. Each refer case breaks one rule of an ear that would otherwise pass,
 * and a last test shows when no result is given at all.
 */
using System;
using System.Linq;
using ZALNERO.Common.GeneralHardware.TEOAE;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.TEOAE.TECommon;
using ZALNERO.TEOAE.TETestData;
using Xunit;

namespace Tests.TEOAE
{
    /// <summary>
    /// The screening result of an ear: which bands pass, and what else a pass needs.
    /// </summary>
    public class PassReferRuleTests
    {
        /// <summary>
        /// A screening test (the five centre bands, 1 kHz needing 8 dB SNR, the others 6 dB, three
        /// to pass) that ended in the right ear with the band levels given and the end counts.
        /// </summary>
        private static TETest EndedTest(Action<TestSettings> configure, double[] signals, double[] noises, double totalOae = 10, short reproducibility = 90, short sweeps = 200)
        {
            var settings = new TestSettings(false) { PassReferEnable = true, MinNumberBandsToPass = 3, MinSweepCount = 50, MinOAE = -5 };
            // CreateDefault runs before configure so that a case can change default bands such as
            // TestLineData[4], which exist only after it.
            settings.CreateDefault();
            configure?.Invoke(settings);
            var test = new TETest(settings);
            for (int i = 0; i < signals.Length; i++)
            {
                // BandData numbers bands from 1, while IsBandPassed and GetBand take a zero-based
                // index.
                test.SetBandData(EarSide.Right, new BandData { band = i + 1, signal = signals[i], noise = noises[i] });
            }

            test.SetEndData(EarSide.Right, new EndTestData { totalOAEResponse = totalOae, reproducability = reproducibility, acceptedSweeps = sweeps });
            return test;
        }

        private static readonly double[] Noise = { 0, 0, 0, 0, 0 };

        [Fact]
        public void AnEarPassesWhenEnoughBandsReachTheirSnr()
        {
            // With zero noise the SNRs are 8, 6, 6, 2 and 1 dB against minima of 8, 6, 6, 6 and 6.
            // The first three bands pass at exactly their minimum, which makes the three needed.
            TETest test = EndedTest(null, new double[] { 8, 6, 6, 2, 1 }, Noise);

            Assert.Equal(ScreenerStatus.Pass, test.GetScreenerResult(EarSide.Right));
            Assert.Equal(new[] { true, true, true, false, false }, new[] { 0, 1, 2, 3, 4 }.Select(i => test.IsBandPassed(EarSide.Right, i)));
        }

        /// <summary>
        /// Each row keeps one rule just short: 7.9 under 8 dB, a mandatory band at 1 dB, 11.9 under
        /// 12, 94 under 95, 299 under 300 sweeps, and signals of -1 dB under a MinOAE of 0 even
        /// though their SNR is 11 dB.
        /// </summary>
        public static TheoryData<string, Action<TestSettings>, double[], double[], double, short, short> ReferCases => new TheoryData<string, Action<TestSettings>, double[], double[], double, short, short>
        {
            { "the 1 kHz band needs 8 dB, so only two bands pass", null, new double[] { 7.9, 6, 6, 2, 1 }, Noise, 10, 90, 200 },
            { "a mandatory band fails", s => s.TestLineData[4].Mandatory = true, new double[] { 9, 9, 9, 9, 1 }, Noise, 10, 90, 200 },
            { "the total TE response is below its minimum", s => s.MinTotalOAE = 12, new double[] { 9, 9, 9, 9, 9 }, Noise, 11.9, 90, 200 },
            { "the reproducibility is below its minimum", s => s.WaveReproducability = 95, new double[] { 9, 9, 9, 9, 9 }, Noise, 10, 94, 200 },
            { "too few sweeps were accepted", s => s.MinSweepCount = 300, new double[] { 9, 9, 9, 9, 9 }, Noise, 10, 90, 299 },
            { "the TE levels are below the minimum TE level", s => s.MinOAE = 0, new double[] { -1, -1, -1, -1, -1 }, new double[] { -12, -12, -12, -12, -12 }, 10, 90, 200 }
        };

        [Theory]
        [MemberData(nameof(ReferCases))]
        public void AnEarIsReferredWhen(string reason, Action<TestSettings> configure, double[] signals, double[] noises, double totalOae, short reproducibility, short sweeps)
        {
            TETest test = EndedTest(configure, signals, noises, totalOae, reproducibility, sweeps);

            Assert.Equal(ScreenerStatus.Refer, test.GetScreenerResult(EarSide.Right));
        }

        [Fact]
        public void TheSnrIsTheDifferenceOfTheLevelsAsShownRoundedToTenths()
        {
            // The levels 10.04 and 3.06, shown as 10.0 and 3.1, give 6.9, which is below the
            // minimum of 7. Their exact difference of 6.98 would round to 7.0 and pass.
            TETest test = EndedTest(s => s.TestLineData[1].MinSNR = 7, new double[] { 9, 10.04, 9, 9, 9 }, new double[] { 0, 3.06, 0, 0, 0 });

            Assert.Equal(6.9, test.GetBand(EarSide.Right, 1).SNR);
            Assert.False(test.IsBandPassed(EarSide.Right, 1));
        }

        [Fact]
        public void NoResultIsGivenWithoutPassReferBeforeTheEndOrWithoutResponse()
        {
            TETest withoutPassRefer = EndedTest(s => s.PassReferEnable = false, new double[] { 9, 9, 9, 9, 9 }, Noise);
            var running = new TETest(withoutPassRefer.Settings.Copy);
            running.Settings.PassReferEnable = true;
            // This test gets band data, but SetEndData is never called, so its ear has not ended.
            running.SetBandData(EarSide.Right, new BandData { band = 1, signal = 9, noise = 0 });

            Assert.Equal(ScreenerStatus.NotAvailable, withoutPassRefer.GetScreenerResult(EarSide.Right));
            Assert.Equal(ScreenerStatus.NotAvailable, running.GetScreenerResult(EarSide.Right));
            Assert.Equal(ScreenerStatus.NotAvailable, withoutPassRefer.GetScreenerResult(EarSide.Left));
        }
    }
}
