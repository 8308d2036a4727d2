/*
 * Provides the abstract base for impedance tests and a small carrier class for pressure-test
 * information. Test holds the state that concrete tests share: the test data object, hardware
 * handle, observer, ear side, measurement, test state and indices. Most of its virtual methods are
 * empty or return null or an empty string, so a subclass must override them to do real work. The
 * base does implement IsRunning and Stop, which act on the current measurement and report
 * completion to the observer. A group of conversion helpers maps settings-level enums onto
 * hardware enums, with a fallback value for anything not listed.
 */
using System.Collections.Generic;

using System.Windows.Forms;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.GeneralHardware;
using ZALNERO.Common.GeneralHardware.Impedance;
using ZALNERO.Common.LicenseInterface;
using ReflexStimulusType = ZALNERO.Common.GeneralHardware.Impedance.ReflexStimulusType;


namespace ZALNERO.Titan.Suite.Impedance.ImpTestLogic
{
    /// <summary>
    /// Represents the logic of any tests available in the system, whether prerecorded tests or manual tests. 
    /// Contains all direct device communication. Results from a test are stored in a test data object. During a 
    /// test, the logic notifies a TestObserver beyond the new data. When the logic has finished its actions, it also 
    /// notifies the observer. Tests are executed with the RunTest method. New data events are generated continuously 
    /// through TEN library, thus the end for each measurement is implemented as a callback function.
    /// </summary> 
    public abstract class Test
    {
        protected TestData testData;
        /// <summary>
        /// TestID and TestIndex (below) both read and write the same testIndex field, so setting
        /// either one changes the value the other returns.
        /// </summary>
        public int TestID { get => testIndex; set => testIndex = value; }
        /// <summary>
        /// Starts as the integer -1 cast to TestType. This class never assigns it and exposes it
        /// only through a read-only property, so only subclasses can give it a real value.
        /// </summary>
        protected TestType testType = (TestType)(-1);
        protected bool isManualMode;
        protected TestObserver testObserver;

        protected int testIndex = -1;//for idicate the test index 
        protected int subIndex = -1;//sign the measment index of the Individual

        protected IMeasurement measurement;
        protected EarSide earSide;
        /// <summary>
        /// The getter is protected and the setter public, so outside code can choose the side but
        /// only subclasses can read it through this property.
        /// </summary>
        public virtual EarSide EarSide
        {
            protected get => earSide; set => earSide = value;
        }

        public TestType TestType { get => testType; }

        protected TitanTestState testState;

        /// <summary>
        /// Starts true. Nothing in this class reads or clears it, so the one-time behaviour belongs
        /// to subclasses.
        /// </summary>
        protected bool IsFirstTimeInNMFromSyncData = true; // we will accquire the settings from the syncdata for first time

        public Test()
        {
        }

        protected IGeneralHardware hardware;

        /// <summary>
        /// The base only stores the reference, so later changes to the object made by the caller
        /// show up through TestData.
        /// </summary>
        public virtual void SetTestData(TestData td)
        {
            this.testData = td;
        }
        /// <summary>
        /// In the base this does the same as SetTestData; subclasses may override the two
        /// differently.
        /// </summary>
        public virtual void SetTestDataFromActual(TestData td)
        {
            this.testData = td;
        }
        public virtual void SetTestSettings(TestSettings ts)
        {
        }

        /// <summary>
        /// The base has no duration to report and returns an empty string for either side.
        /// </summary>
        public virtual string GetTestDuration(EarSide side)
        {
            return "";
        }
        /// <summary>
        /// Returns false when no measurement has been assigned, as well as when the measurement has
        /// stopped.
        /// </summary>
        public virtual bool IsRunning()
        {
            return measurement != null && measurement.Running;
        }

        public virtual TestSettings GetTestSettings() { return null; }
        public virtual TestSettings GetTestSettings(EarSide side) { return null; }

        public virtual void InitTest()
        {

        }

        /// <summary>
        /// The base returns null rather than an empty list, so callers that reach the base version
        /// must handle null.
        /// </summary>
        public virtual List<IMeasurement> InitHardwareMeasurements(bool createTestDataToSyncData)
        {
            return null;
        }

        public virtual void NewData() { }

        public virtual void EndMeasurement(int errorCode) { }
        /// <summary>
        /// This is protected, not virtual, and empty, so subclasses cannot override it. Calling it
        /// here does nothing.
        /// </summary>
        protected void EndOfTest()
        {
        }
        public virtual void RunTest()//start the test
        {
            
        }
        /// <summary>
        /// Stops the current test immediately.
        /// </summary>
        public virtual void Stop()
        {
            // The observer is notified only when a running measurement was actually stopped.
            // Calling Stop on an idle test sends no TestDone. Unlike IsRunning, this reads
            // measurement without a null check.
            if (measurement.Running)
            {
                measurement.Stop();
                if (testObserver != null)
                    testObserver.TestDone(testIndex, 0);
            }
        }

        public virtual void RunManualTest() { }

        public virtual void StopManualTest() { }

        public virtual void SetManualTestInfo(object obj) { }
        public virtual void SetTestInfo(object obj) { }

        public TestObserver TestObserver { get => testObserver; set => testObserver = value; }

        public virtual void ContinueTest() { }

        public virtual void NotContinueTest(int subIndex) { }

        public virtual void EndOfSubTest(int testID) { }


        public TitanTestState TestState { get => testState; set => testState = value; }


        /// <summary>
        /// Returns the test's own type by default. A subclass whose settings are stored under
        /// another type can override this.
        /// </summary>
        public virtual TestType GetTestSettingsType()
        {
            return TestType;
        }
        public bool IsManualMode { get => isManualMode; set => isManualMode = value; }

        /// <summary>
        /// Defaults to false. It is only stored and returned here.
        /// </summary>
        bool forcedstart = false;
        public virtual bool ForcedStart
        {
            get { return forcedstart; }
            set { forcedstart = value; }
        }

        /// <summary>
        /// Hardware Dependent Logic 
        /// the logic shoult be finished in the subclass of the logic with the same test type
        /// </summary>
        public IGeneralHardware Hardware { get => hardware; set => hardware = value; }

        public int TestIndex { get => testIndex; set => testIndex = value; }
        public TestData TestData { get => testData; }
        public int SubIndex { get => subIndex; set => subIndex = value; }
       
        public virtual void PrepareSyncDataChangeSide(EarSide eSide)
        {

        }

        #region ConvertEnum

        /// <summary>
        /// VerySlow and Slow both map to Slow, and any unlisted value also falls back to Slow. For
        /// example, AllowEternity becomes Eternity, while an unknown value becomes Slow.
        /// </summary>
        public TympPumpSpeed ConvertPumpSpeedToHWEnum(PumpSpeed pumpSpeed)
        {
            switch (pumpSpeed)
            {
                case PumpSpeed.VerySlow:
                case PumpSpeed.Slow:
                    return TympPumpSpeed.Slow;
                case PumpSpeed.Normal:
                    return TympPumpSpeed.Normal;
                case PumpSpeed.Fast:
                    return TympPumpSpeed.Fast;
                case PumpSpeed.VeryFast:
                    return TympPumpSpeed.VeryFast;
                case PumpSpeed.AllowEternity:
                    return TympPumpSpeed.Eternity;
                default:
                    return TympPumpSpeed.Slow;

            }
        }

        /// <summary>
        /// Values go through SoundOutputType before being cast to OutputType, so the numbers depend
        /// on that enum. Anything other than SideB yields side A.
        /// </summary>
        public OutputType ConvertOutputToHWEnum(Output output)
        {
            switch (output)
            {
                case Output.SideA:
                    return (OutputType)SoundOutputType.A;
                case Output.SideB:
                    return (OutputType)SoundOutputType.B;
                default:
                    return (OutputType)SoundOutputType.A;
            }
        }
        /// <summary>
        /// Looks up a fixed level for each supported probe-tone frequency. For example, 1000 gives
        /// 69.0 and 678 gives 72.0. Any unlisted frequency, such as 500, gives 85.0, the same value
        /// as 226.
        /// </summary>
        public double GetStimulusLevel(int probeToneFreq)
        {
            switch (probeToneFreq)
            {
                case 226: return 85.0;
                case 678: return 72.0;
                case 800: return 70.5;
                case 1000: return 69.0;
                case 1300: return 71.0;
                case 2000: return 72.0;
                default: return 85.0;
            }
        }
        /// <summary>
        /// Each stimulus group maps to a pulsed or a continuous hardware type, chosen by the pulsed
        /// flag. For example, (true, L500) gives PulsedBandNoise and (false, L500) gives
        /// ContinuousBandNoise. The default returns ContinuousClickBB and ignores the flag.
        /// </summary>
        public ReflexStimulusType ConvertStimulusTypeToHWEnum(bool pulsed, Stimulus stim)
        {
            switch (stim)
            {
                case Stimulus.Click:
                case Stimulus.Chirp:
                case Stimulus.NarrowM250:
                case Stimulus.NarrowM500:
                case Stimulus.NarrowM1000:
                case Stimulus.NarrowM2000:
                case Stimulus.NarrowM4000:
                //5 at 70dB : 80% of ABR waveforms
                case Stimulus.LongCurveAt70:
                    return pulsed ? ReflexStimulusType.PulsedClickBB : ReflexStimulusType.ContinuousClickBB;
                case Stimulus.M250:
                case Stimulus.M500:
                case Stimulus.M1000:
                case Stimulus.M2000:
                case Stimulus.M4000:
                case Stimulus.L250:
                case Stimulus.L500:
                case Stimulus.L1000:
                case Stimulus.L2000:
                case Stimulus.L4000:
                    return pulsed ? ReflexStimulusType.PulsedBandNoise : ReflexStimulusType.ContinuousBandNoise;
                case Stimulus.M2000At85:
                    return pulsed ? ReflexStimulusType.PulsedM2000At85 : ReflexStimulusType.M2000At85;
                case Stimulus.EREIN:
                    return pulsed ? ReflexStimulusType.PulsedBandNoiseLow : ReflexStimulusType.ContinuousBandNoiseLow;
                case Stimulus.PureTone:
                    return pulsed ? ReflexStimulusType.PulsedPureTone : ReflexStimulusType.ContinuousPureTone;
                default:
                    return ReflexStimulusType.ContinuousClickBB;
            }
        }

        /// <summary>
        /// Uses the same stimulus grouping as ConvertStimulusTypeToHWEnum but returns a SignalType
        /// with no pulsed variant. EREIN maps to Long here but to a low band-noise type there, so
        /// keep the two switches in step when adding stimuli.
        /// </summary>
        public SignalType ConvertStimulusTypeToWBRhwEnum(Stimulus stim)
        {
            switch (stim)
            {
                case Stimulus.Click:
                case Stimulus.Chirp:
                case Stimulus.NarrowM250:
                case Stimulus.NarrowM500:
                case Stimulus.NarrowM1000:
                case Stimulus.NarrowM2000:
                case Stimulus.NarrowM4000:
                //5 at 70dB : 80% of ABR waveforms
                case Stimulus.LongCurveAt70:
                    return SignalType.Short;
                case Stimulus.M250:
                case Stimulus.M500:
                case Stimulus.M1000:
                case Stimulus.M2000:
                case Stimulus.M4000:
                case Stimulus.L250:
                case Stimulus.L500:
                case Stimulus.L1000:
                case Stimulus.L2000:
                case Stimulus.L4000:
                    return SignalType.BandNoise;
                case Stimulus.M2000At85:
                    return SignalType.M2000At85;
                case Stimulus.EREIN:
                    return SignalType.Long;
                case Stimulus.PureTone:
                    return SignalType.PureTone;
                default:
                    return SignalType.Short;
            }
        }

        /// <summary>
        /// Both XdB and unlisted values map to extreme. The others step up in order: VeryLow gives
        /// low, Low gives medium and Normal gives high.
        /// </summary>
        public AutoReflexSensitivity ConvertTestStopCriteriaToHWEnum(TestStopCriteria stopCrit)
        {
            switch (stopCrit)
            {
                case TestStopCriteria.XdB:
                    return AutoReflexSensitivity.extreme;
                case TestStopCriteria.VeryLow:
                    return AutoReflexSensitivity.low;
                case TestStopCriteria.Low:
                    return AutoReflexSensitivity.medium;
                case TestStopCriteria.Normal:
                    return AutoReflexSensitivity.high;
                default:
                    return AutoReflexSensitivity.extreme;
            }
        }

        /// <summary>
        /// Only Powergram yields PowerGramContinuous. DPgram, DPOAEToABR_V2, StapediusReflex and
        /// every other type yield StapediusReflexTest.
        /// </summary>
        public ReflexType ConvertReflexTestTypeToHWEnum(TestType type)
        {
            switch (type)
            {
                case TestType.Powergram:
                    return ReflexType.PowerGramContinuous;
                case TestType.DPgram:
                case TestType.DPOAEToABR_V2:
                    return ReflexType.StapediusReflexTest;
                case TestType.StapediusReflex:
                    return ReflexType.StapediusReflexTest;
                default:
                    return ReflexType.StapediusReflexTest;
            }
        }

        /// <summary>
        /// ON and ON_GreaterMonitor both map to ON, and unlisted values also default to ON. Only
        /// OFF and ON_Print keep distinct hardware values.
        /// </summary>
        public TympGradientDisplay ConvertTympGradientDisplayToHWEnm(Gradient gradient)
        {
            switch (gradient)
            {
                case Gradient.ON:
                    return TympGradientDisplay.ON;
                case Gradient.ON_GreaterMonitor:
                    return TympGradientDisplay.ON;
                case Gradient.OFF:
                    return TympGradientDisplay.OFF;
                case Gradient.ON_Print:
                    return TympGradientDisplay.ON_Print;
                default:
                    return TympGradientDisplay.ON;
            }
        }
        #endregion
    }
    /// <summary>
    /// Holds a task description and two delegates, one for a new level and one for a start level.
    /// This class only stores them and never invokes them.
    /// </summary>
    public class PressureTestInfo
    {
        string taskDescription;

        public string TaskDescription { get => taskDescription; set => taskDescription = value; }

        NewLevelDelegate _newLevelDe;

        public NewLevelDelegate NewLevelDe { get => _newLevelDe; set => _newLevelDe = value; }
        StartLevelDelegate _startLevelDe;

        public StartLevelDelegate StartLevelDe { get => _startLevelDe; set => _startLevelDe = value; }

        /// <summary>
        /// Returns the same constant text whatever TaskDescription holds, so list displays or logs
        /// show every instance identically.
        /// </summary>
        public override string ToString()
        {
            return "PressureTestInfo";
        }
    }
}
