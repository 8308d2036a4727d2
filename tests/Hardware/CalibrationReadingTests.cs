/*
 * Swaps the Titan driver's link for a ScriptedInstrument whose replies are set per command word.
 * Each test then asks the driver for a calibration interface and checks what it reads from those
 * replies or sends back. Words packs dates as the replies carry them.
 */
using System;
using Xunit;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Auxiliary;
using ZALNERO.Common.GeneralHardware.Common;
using ZALNERO.Common.GeneralHardware.HardwareCalibration;
using ZALNERO.Common.StandardCommunication;
using ZALNERO.Titan.Common.TitanHardware;

namespace Tests.Hardware
{
    /// <summary>
    /// How the Titan driver reads the instrument's calibration: the calibration dates and the
    /// transducer types of the outputs, from the instrument's replies.
    /// </summary>
    public class CalibrationReadingTests
    {
        private const ushort ReadCalibrationDates = 0x07d3;
        private const ushort ReadProbeAndShoulderBoxStatus = 1871;
        private const ushort ReadOutputTypes = 1870;

        private readonly IGeneralHardware hardware;
        private readonly ScriptedInstrument instrument = new ScriptedInstrument();

        public CalibrationReadingTests()
        {
            hardware = TitanHwCreator.CreateHardware();
            ((ICommunicationControl)hardware).Communication = instrument;
        }

        [Theory]
        [InlineData("2020-05-01 10:20:30", "2019-03-02 08:00:00", "2021-01-01 00:00:00", "2019-03-02 08:00:00")]
        [InlineData("2020-05-01 10:20:30", "1995-07-07 12:00:00", null, "2020-05-01 10:20:30")]
        [InlineData(null, "2019-03-02 08:00:00", "2021-01-01 00:00:00", "2019-03-02 08:00:00")]
        public void TheLastCalibrationIsTheEarliestStoredDateAfter2000AndTheNextFollowsAYearLater(string first, string second, string third, string expected)
        {
            // Three stored dates, two words each; a null slot stays as two zero words.
            instrument.Reply(ReadCalibrationDates, Words(first, second, third));
            var information = hardware.GetInterface<ICalibrationInformation>();

            DateTime last = information.LastCalibrationDate;

            // In the first row the second date is earliest. In the second row the pre-2000 date
            // and the empty slot are passed over, leaving the first. In the third row the empty
            // first slot leaves the second.
            Assert.Equal(DateTime.Parse(expected), last);
            Assert.Equal(last.AddYears(1), information.NextCalibrationDate);
        }

        [Fact]
        public void TheOutputsGetTheTransducerTypesTheInstrumentReports()
        {
            // The third word is 1 here and 0 in the next test, which turns ProbeStatusOn on and
            // off.
            instrument.Reply(ReadProbeAndShoulderBoxStatus, 0, 0, 1, 0);
            // Probe: Iowa probe (0x0803), contra: TDH39 (2), contra phase, headset: EarTone 3A (8).
            instrument.Reply(ReadOutputTypes, 0, 0, 0x0803, 2, 0, 8);
            var setup = hardware.GetInterface<ICalibrationSetup>();

            setup.Load();

            Assert.True(setup.ProbeStatusOn);
            Assert.Equal(TransducerType.IowaProbe, setup[OutputTransducer.ProbeIpsi]);
            Assert.Equal(TransducerType.IowaProbe, setup[OutputTransducer.ProbeIpsiMagnitude]);
            Assert.Equal(TransducerType.TDH39, setup[OutputTransducer.ProbeContra]);
            // The headset outputs take the ABR form of an insert phone.
            Assert.Equal(TransducerType.EarTone3AAbr, setup[OutputTransducer.Insert0]);
            Assert.Equal(TransducerType.EarTone3AAbr, setup[OutputTransducer.Insert1]);
            // TDH39 must also be offered for the contra output.
            Assert.Contains(TransducerType.TDH39, setup.GetSupportedTransducerTypes(OutputTransducer.ProbeContra));
        }

        [Fact]
        public void ATransducerCodeTheDriverDoesNotKnowReadsAsUnknown()
        {
            instrument.Reply(ReadProbeAndShoulderBoxStatus, 0, 0, 0, 0);
            instrument.Reply(ReadOutputTypes, 0, 0, 0x1234, 2, 0, 8);
            var setup = hardware.GetInterface<ICalibrationSetup>();

            setup.Load();

            Assert.False(setup.ProbeStatusOn);
            // 0x1234 matches no type the driver knows, so the output reads Unknown.
            Assert.Equal(TransducerType.Unknown, setup[OutputTransducer.ProbeIpsi]);
        }

        [Fact]
        public void AProbeTypeSetUpIsProgrammedWithTheInstrumentsTransducerCode()
        {
            const ushort ProgramTransducerType = 1835;
            instrument.Reply(ReadProbeAndShoulderBoxStatus, 0, 0, 1, 0);
            instrument.Reply(ReadOutputTypes, 0, 0, 0x0001, 2, 0, 8);
            short programmed = 0;
            // The handler reads the 16-bit code the driver sends, keeps it in programmed and
            // echoes it back as the reply.
            instrument.Reply(ProgramTransducerType, parameters => new[] { programmed = parameters.ReadInt16() });
            var setup = hardware.GetInterface<ICalibrationSetup>();
            setup.Load();

            setup[OutputTransducer.ProbeIpsi] = TransducerType.IowaProbe;
            setup.Apply();

            // 0x0803 is the code the instrument reports for an Iowa probe in the output types
            // test.
            Assert.Equal(0x0803, programmed);
        }

        /// <summary>The instrument's packed dates: the date in the low word, the time in the high word.</summary>
        private static short[] Words(params string[] dates)
        {
            var words = new short[dates.Length * 2];
            for (int i = 0; i < dates.Length; i++)
            {
                if (dates[i] == null)
                {
                    continue;
                }

                DateTime d = DateTime.Parse(dates[i]);
                // Year minus 1980 goes in bits 9 to 15, month in 5 to 8 and day in 0 to 4.
                // unchecked wraps past short.MaxValue, as a year offset of 64 or more gives.
                words[2 * i] = unchecked((short)(((d.Year - 1980) << 9) | (d.Month << 5) | d.Day));
                // Hours take bits 11 to 15, minutes 5 to 10 and seconds are halved, so an odd
                // second loses one. Hour 16 gives 32768, which unchecked wraps to a negative
                // short.
                words[2 * i + 1] = unchecked((short)((d.Hour << 11) | (d.Minute << 5) | (d.Second / 2)));
            }

            return words;
        }
    }
}
