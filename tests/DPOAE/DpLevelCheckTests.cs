using Xunit;
using ZALNERO.DPOAE.Data.DPSettings;
using ZALNERO.DPOAE.DPCommon;
using ZALNERO.DPOAE.DPTestLogic;

namespace Tests.DPOAE
{
    /// <summary>
    /// The stimulus level check a DP-gram must pass before it starts: L1 at F1 and L2 at F2 within
    /// the instrument's maximal levels.
    /// </summary>
    [Collection("DPOAE")]
    public class DpLevelCheckTests
    {
        private static ProtocolSettings Gram(int level, int relation, params int[] frequencies)
        {
            var test = new TestSettings(TestType.DpGram) { TestName = "DP-Gram" };
            test.CommonSettings.Level.Value = level;
            test.CommonSettings.LevelRelation = relation;
            foreach (int f2 in frequencies)
            {
                test.CommonSettings.Frequencies.Add(new Frequency { Value = f2 });
            }

            return new ProtocolSettings { Tests = { test } };
        }

        [Theory]
        [InlineData(125, 0)]
        [InlineData(126, 65)]
        [InlineData(10001, 0)]
        public void TheMaximalLevelIsTheTableEntryOfTheHighestFrequencyBelow(int frequency, int maximal)
        {
            Assert.Equal(maximal, DpSettingsDefaultValues.GetMaximal(frequency));
        }

        [Fact]
        public void ALevelWithinTheMaximalsStarts()
        {
            Assert.True(TestManager.Instance().CheckLevels(Gram(65, 10, 2000, 4000)));
        }

        [Fact]
        public void L1AboveTheMaximalAtF1StopsTheStartAndNamesF2()
        {
            // 8000 Hz / 1.22 gives F1 6557 Hz, whose maximal is 75: L1 80 is too high there.
            Assert.False(TestManager.Instance().CheckLevels(Gram(80, 10, 2000, 8000)));

            TestManager.StartError error = TestManager.Instance().GetStartError();
            Assert.Equal(StartErrorCause.MaximalsExceeded, error.Cause);
            Assert.Equal(8000, error.Frequency);
            Assert.Null(TestManager.Instance().GetStartError());
        }

        [Fact]
        public void L2AboveTheMaximalAtF2StopsTheStart()
        {
            // 10000 Hz / 1.22 gives F1 8196 Hz, whose maximal 65 allows L1 65; with the relation -5,
            // L2 is 70 at F2 10000 Hz, whose maximal is 65.
            Assert.False(TestManager.Instance().CheckLevels(Gram(65, -5, 10000)));
        }
    }
}
