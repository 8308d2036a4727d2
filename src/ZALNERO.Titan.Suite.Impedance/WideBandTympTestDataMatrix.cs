namespace ZALNERO.Titan.Suite.Impedance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using ZALNERO.Common.GeneralSuiteAndModuleInterface;
    using ZALNERO.Common.XmlTools;
    using ZALNERO.Titan.Suite.Impedance.Enums;
    using ZALNERO.Titan.Suite.Impedance.WBT;

    /// <summary>
    /// This class describes the frequency and pressure matrix of the wideband measurements
    /// </summary>
    public class WideBandTympTestDataMatrix
    {
        #region Fields
        private readonly object lockobject = new object();
        private List<List<double>> absorbances = new List<List<double>>();
        private List<double> absorbance226To2K = new List<double>();
        private List<double> absorbance795To2K = new List<double>();
        private readonly List<List<double>> absorbancesSmooth = new List<List<double>>();
        private List<double> absorbance226To2KSmooth = new List<double>();
        private List<double> absorbance795To2KSmooth = new List<double>();
        private int startPressure, stopPressure;
        private bool smoothed;
        private bool selected = true;
        private double previousPressure = 1000;
        private double peakPressure = double.NaN;
        private double resonanceFrequency = double.NaN;

        private bool firstDataSet = true;
        private readonly List<int> calibrationClickShortSmall = new List<int>();
        private readonly List<int> calibrationClickShortLarge = new List<int>();
        private readonly List<int> calibrationClickLongSmall = new List<int>();
        private readonly List<int> calibrationClickLongLarge = new List<int>();
        /// <summary>
        /// This is the symmetric 5x5 weight table shared by both smoothers. The centre weight is 15
        /// and the corners are 2. Smooth2D uses only the middle column.
        /// </summary>
        private readonly double[,] factors = { { 2, 4, 5, 4, 2 }, { 4, 9, 12, 9, 4 }, { 5, 12, 15, 12, 5 }, { 4, 9, 12, 9, 4 }, { 2, 4, 5, 4, 2 } };
        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the list of frequencies matching the measurements
        /// </summary>
        public List<double> Frequencies { get; set; } = new List<double>();

        /// <summary>
        /// Gets or sets the list of pressures matching the measurements
        /// </summary>
        public List<double> Pressures { get; set; } = new List<double>();

        /// <summary>
        /// Gets or sets the list of raw pressures before reversal handling
        /// </summary>
        public List<double> RawPressures { get; set; } = new List<double>();

        /// <summary>
        /// Gets or sets the list of reflectance matching the measurements
        /// </summary>
        public List<List<Tuple<double, double>>> ReflectanceData { get; set; } = new List<List<Tuple<double, double>>>();

        /// <summary>
        /// Gets the reflectance frequency
        /// </summary>
        public int ReflectanceMaxFrequency { get; set; }

        /// <summary>
        /// Gets or sets the latest calibration data.
        /// </summary>
        public List<Tuple<double, double>> ZcCalData { get; set; } = new List<Tuple<double, double>>();

        /// <summary>
        /// Gets or sets the list of raw clicks
        /// </summary>
        public List<List<int>> RawClicks { get; set; } = new List<List<int>>();

        /// <summary>
        /// Gets the validity indicator of the measured wideband data
        /// </summary>
        public bool IsValidWBT
        {
            get
            {
                // If there's no pressures, return true
                int presures = Pressures.Count;
                // An empty measurement counts as valid.
                if (0 >= presures)
                {
                    return true;
                }

                // Otherwise more than 176 calibration points are required, plus exactly one
                // reflectance row per pressure. A reflectance row lost for one pressure makes the
                // test invalid.
                int reflectanceData = ReflectanceData.Count;
                int calibrationData = ZcCalData.Count;

                // If the calibration and reflectance is diff to 0
                return 176 < calibrationData && presures == reflectanceData;
            }
        }

        /// <summary>
        /// Builds a one-line summary of list sizes, license, indicator and selected frequencies. It
        /// reads all three view settings, so it needs them set.
        /// </summary>
        public string GetWBTEndtries()
        {
            string retVal = string.Format(
                    "P:{0},R:{1},Z:{2},L:{3},V:{4},F1:{5},F2:{6},F3:{7}",
                    Pressures.Count,
                    ReflectanceData.Count,
                    ZcCalData.Count,
                    HasSelectFrequencyLicense,
                    QualityIndicatoVisible,
                    ViewSettings1.SelectedFrequency,
                    ViewSettings2.SelectedFrequency,
                    ViewSettings3.SelectedFrequency);
            return retVal;

        }

        /// <summary>
        /// Gets a value from the local absorbance 2D data
        /// </summary>
        /// <param name="i">i is pressure index.</param>
        /// <param name="j">j is frequency index.</param>
        /// <returns>It returns the absorbance value [index(i,j)].</returns>
        public double Absorbance(int i, int j)
        {
            // The smoothed flag decides which matrix answers. i indexes pressure and j indexes
            // frequency, with no bounds checks beyond those of the lists.
            return smoothed ? absorbancesSmooth[i][j] : absorbances[i][j];
        }

        /// <summary>
        /// Gets the number of items matching the pressure index in the local absorbance 2D data
        /// </summary>
        /// <returns> returns absorbance count (pressure count).</returns>
        public int AbsorbanceCount
        {
            get
            {
                return smoothed ? absorbancesSmooth.Count : absorbances.Count;
            }
        }

        /// <summary>
        /// Gets or sets the absorbance 2D data for the previous absorbance2D structure
        /// </summary>
        public List<List<double>> Absorbances
        {
            // The getter follows the smoothed flag, but the setter always replaces the raw matrix.
            // Reading back right after a set can therefore return the smoothed matrix instead.
            get { return smoothed ? absorbancesSmooth : absorbances; }
            set { absorbances = value; }
        }

        /// <summary>
        /// Gets or sets the absorbance difference data of the 500+2000Hz functionality
        /// </summary>
        public List<double> AbsorbanceDifference { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak point
        /// </summary>
        public XYPoint AbsDiffPeakPoint { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference notch point
        /// </summary>
        public XYPoint AbsDiffNotchPoint { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak height
        /// </summary>
        public double AbsDiffPeakHeight { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak Size
        /// </summary>
        public double AbsDiffPeakSize { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference notch Region Start
        /// </summary>
        public double AbsDiffNotchRegionStart { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference notch Region End
        /// </summary>
        public double AbsDiffNotchRegionEnd { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak Range Start
        /// </summary>
        public double AbsDiffPeakRangeStart { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak Range End
        /// </summary>
        public double AbsDiffPeakRangeEnd { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference notch Regioal Mean
        /// </summary>
        public double AbsDiffNotchRegionMean { get; set; }

        /// <summary>
        /// Gets or sets the absorbance difference peak found flag
        /// </summary>
        public bool AbsDiffPeakFound { get; set; }

        /// <summary>
        /// Gets or sets the Diff Peak List
        /// </summary>
        public List<MenieresData> MenieresDatalist = new List<MenieresData>();

        /// <summary>
        /// Gets Compliance values at 226 Hz according to pressures
        /// </summary>
        public List<double> Compliance226Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Compliance values at 678 Hz according to pressures
        /// </summary>
        public List<double> Compliance678Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Compliance values at 800 Hz according to pressures
        /// </summary>
        public List<double> Compliance800Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Compliance values at 1000 Hz according to pressures
        /// </summary>
        public List<double> Compliance1000Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Compliance values at resonance frequency according to pressures
        /// </summary>
        public List<double> ComplianceResonanceFrequency
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Phase of compliance values at 226 Hz according to pressures
        /// </summary>
        public List<double> Phase226Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Phase of compliance values at 678 Hz according to pressures
        /// </summary>
        public List<double> Phase678Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Phase of compliance values at 800 Hz according to pressures
        /// </summary>
        public List<double> Phase800Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Phase of compliance values at 1000 Hz according to pressures
        /// </summary>
        public List<double> Phase1000Hz
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets Phase of compliance values at resonance frequency according to pressures
        /// </summary>
        public List<double> PhaseResonanceFrequency
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets or sets Absorbance values at 226Hz and 2000Hz
        /// </summary>
        public List<double> Absorbance226To2K
        {
            // The getter follows the smoothed flag, while the setter replaces the raw list that
            // SaveToXML writes and Smooth2D reads.
            get { return smoothed ? absorbance226To2KSmooth : absorbance226To2K; }
            set { absorbance226To2K = value; }
        }

        /// <summary>
        /// Gets or sets Absorbance values at 795Hz and 2000Hz
        /// </summary>
        public List<double> Absorbance795To2K
        {
            // The getter follows the smoothed flag, while the setter replaces the raw list that
            // SaveToXML writes and Smooth2D reads.
            get { return smoothed ? absorbance795To2KSmooth : absorbance795To2K; }
            set { absorbance795To2K = value; }
        }

        /// <summary>
        /// Gets list of absorbance values at zero daPa.
        /// </summary>
        public List<double> AbsorbanceZeroPressure
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets list of absorbance values at peak daPa.
        /// </summary>
        public List<double> AbsorbancePeakPressure
        {
            get;
            set;
        } = new List<double>();

        /// <summary>
        /// Gets ear volume in mililiter
        /// </summary>
        public double EarVolume { get; private set; } = double.NaN;

        /// <summary>
        /// Gets or sets the age category to classify WBT according to norms
        /// </summary>
        public AgeCategory AgeCategory { get; set; }

        /// <summary>
        /// Gets or sets the age category currently selected by the operator
        /// </summary>
        public AgeCategory CurrentAgeCategory { get; set; }

        /// <summary>
        /// Gets or sets firmware version
        /// </summary>
        public short FwVersion { get; set; }

        /// <summary>
        /// Gets or sets Hardware version
        /// </summary>
        public short HwVersion { get; set; }

        /// <summary>
        /// Gets or sets Probe serial number
        /// </summary>
        public int ProbeSN { get; set; }

        /// <summary>
        /// Gets or sets small tube diameter
        /// </summary>
        public float SmallTubeDiameter { get; set; }

        /// <summary>
        /// Gets or sets large tube diameter
        /// </summary>
        public float LargeTubeDiameter { get; set; }

        /// <summary>
        /// Gets Compliance values at 226Hz (software)
        /// </summary>
        public WideBandTympTestResult WbtValues226Hz { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values at 678Hz (software)
        /// </summary>
        public WideBandTympTestResult WbtValues678Hz { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values at 800Hz (software)
        /// </summary>
        public WideBandTympTestResult WbtValues800Hz { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values at 1000Hz (software)
        /// </summary>
        public WideBandTympTestResult WbtValues1000Hz { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values at resonance frequency (software)
        /// </summary>
        public WideBandTympTestResult WbtValuesResonanceFrequency { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values as required by adults (software)
        /// </summary>
        public WideBandTympTestResult WbtValuesAdult { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets Compliance values as required by children (software)
        /// </summary>
        public WideBandTympTestResult WbtValuesChild { get; } = new WideBandTympTestResult();

        /// <summary>
        /// Gets or sets view setttings for compliance chart for tymp 1 (software)
        /// </summary>
        public WideBandTympViewSettings ViewSettings1 { get; set; }

        /// <summary>
        /// Gets or sets view setttings for compliance chart for tymp 2 (software)
        /// </summary>
        public WideBandTympViewSettings ViewSettings2 { get; set; }

        /// <summary>
        /// Gets or sets view setttings for compliance chart for tymp 3 (software)
        /// </summary>
        public WideBandTympViewSettings ViewSettings3 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 5% to  95% normative curves should be shown with screen
        /// </summary>
        public bool ShowNormCurves5To95 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether 10% to 90% normative curves should be shown with screen
        /// </summary>
        public bool ShowNormCurves10To90 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether overlay 1 should be shown with screen
        /// </summary>
        public bool ShowOverlay1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether overlay 2 should be shown with screen
        /// </summary>
        public bool ShowOverlay2 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is valid volume and peak pressure
        /// </summary>
        public bool IsValidVolume { get; set; } = true;

        /// <summary>
        /// Gets or sets a value indicating which example condition should classifying according to
        /// </summary>
        public WBAExampleCondition Condition { get; set; }

        /// <summary>
        /// Gets or sets the ear side
        /// </summary>
        public ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide EarSide { get; set; }

        /// <summary>
        /// gets or sets a value if the test has been forced started with an invalid test seal
        /// </summary>
        public bool ForcedStart { get; set; }

        /// <summary>
        /// Gets or sets a value if the test was stopped prematurely
        /// </summary>
        public bool PrematureStopped { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether feature 3DT license is active at time of measurement
        /// </summary>
        public bool Has3DTLicense { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether feature WBA license is active at time of measurement
        /// </summary>
        public bool HasWBALicense { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether feature select frequency license is active at time of measurement
        /// </summary>
        public bool HasSelectFrequencyLicense { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether quality indicator is visible - overrules license.
        /// If license is not active, indicator will not show, but in order to not ruin DLL - still use the value
        /// from the class as trigger.
        /// This way a test made with License A, and then reoppend in a device without active license will
        /// still be visible, and conclusion still enabled.
        /// </summary>
        public bool QualityIndicatoVisible { get; set; }

        /// <summary>
        /// Gets the Current index
        /// </summary>
        public int CurrentIndex { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the data is Bulk
        /// </summary>
        public bool BulkData { get; set; }

        /// <summary>
        /// Gets or sets peak Pressure
        /// </summary>
        public double PeakPressure
        {

            get
            {
                return peakPressure;
            }

            // Setting this also copies the value to the adult and child results, whose
            // TympPeakPressure values decide where Smooth2D splits. AddNewData and LoadFromXML
            // write the backing field directly and skip that copy.
            set
            {
                peakPressure = value;
                WbtValuesAdult.TympPeakPressure = peakPressure;
                WbtValuesChild.TympPeakPressure = peakPressure;
            }
        }

        /// <summary>
        /// Gets or sets resonance Frequency
        /// </summary>
        public double ResonanceFrequency
        {
            get
            {
                return resonanceFrequency;
            }

            set
            {
                // The incoming value is truncated to an int before the comparison, so any value
                // from 32700.0 up to below 32701 is stored as NaN instead.
                resonanceFrequency = (int)value == 32700 ? double.NaN : value;
            }
        }

        /// <summary>
        /// Initializes the matrix object
        /// </summary>
        /// <param name="freqCount"> number of frequency sweeps.</param>
        /// <param name="presCount"> number of pressure sweeps.</param>
        /// <param name="startpressure">the start of pump pressure in daPa.</param>
        /// <param name="stoppressure">the end of pump pressure in daPa.</param>
        public void Initialize(int freqCount, int presCount, int startpressure, int stoppressure)
        {
            // Only the start and stop pressures are kept. They fix the sweep direction used by
            // RemoveInvalidPressures.
            startPressure = startpressure;
            stopPressure = stoppressure;
            // previousPressure is also reused and overwritten by AddNewData and
            // MakeAbsorbanceCurves.
            previousPressure = startPressure;
        }

        #region Data Additions

        /// <summary>
        /// Adds raw click data
        /// </summary>
        /// <param name="data"> list of click data to be added.</param>
        /// <param name="pressure">the pressure sweep which is now measuring.</param>
        public void AddRawClick(int[] data, int pressure)
        {
            // The click values are copied, so the caller may reuse its array. Raw clicks are kept
            // apart from Pressures and are not trimmed by RemoveInvalidPressures.
            List<int> click = new List<int>();
            foreach (int value in data)
            {
                click.Add(value);
            }

            RawClicks.Add(click);
            RawPressures.Add(pressure);
        }

        /// <summary>
        /// Addingto the data in a WBT measurement
        /// </summary>
        public void AddNewData(
            double pressure,
            double newCompliance226Hz,
            double newCompliance678Hz,
            double newCompliance800Hz,
            double newCompliance1000Hz,
            double newComplianceResonenceFrequency,
            double newPhase226Hz,
            double newPhase678Hz,
            double newPhase800Hz,
            double newPhase1000Hz,
            double newPhaseResonanceFrequency,
            double newAbsorbance226To2K,
            double newAbsorbance795To2K,
            double[] newFrequencies,
            double[] newAbsorbances,
            bool bulkData,
            bool savedData)
        {
            // The lock only covers this method. Smoothing, removal and XML calls do not take it,
            // so readers and those methods are not protected against a concurrent add.
            lock (lockobject)
            {
                // Frequencies are taken from the first call only. Later arrays are ignored, and
                // every absorbance row is assumed to match that first frequency list. ClearData
                // re-arms this.
                if (firstDataSet)
                {
                    Frequencies.AddRange(newFrequencies);
                    firstDataSet = false;
                }

                // Every add invalidates the derived values. The view falls back to raw data, and
                // volume, resonance, peak and two compliances become NaN until they are computed
                // again.
                smoothed = false;
                EarVolume = double.NaN;
                resonanceFrequency = double.NaN;
                // The field is written directly, so the adult and child peak pressures keep their
                // old values.
                peakPressure = double.NaN;
                WbtValues226Hz.Compliance = double.NaN;
                WbtValues1000Hz.Compliance = double.NaN;

                absorbances.Add(new List<double>());
                // The values are copied into a new row, which is why LoadFromXML can reuse one
                // buffer array for every pressure.
                absorbances.Last().AddRange(newAbsorbances);

                this.Pressures.Add(pressure);

                Compliance226Hz.Add(newCompliance226Hz);
                Compliance678Hz.Add(newCompliance678Hz);
                Compliance800Hz.Add(newCompliance800Hz);
                Compliance1000Hz.Add(newCompliance1000Hz);
                ComplianceResonanceFrequency.Add(newComplianceResonenceFrequency);

                Phase226Hz.Add(newPhase226Hz);
                Phase678Hz.Add(newPhase678Hz);
                Phase800Hz.Add(newPhase800Hz);
                Phase1000Hz.Add(newPhase1000Hz);
                PhaseResonanceFrequency.Add(newPhaseResonanceFrequency);

                absorbance226To2K.Add(newAbsorbance226To2K);
                absorbance795To2K.Add(newAbsorbance795To2K);

                // CurrentIndex counts every add and is never lowered by RemovePressurePoint or
                // ClearData.
                CurrentIndex++;
                BulkData = bulkData;
                previousPressure = pressure;
            }
        }

        /// <summary>
        /// Remove invalid pressure points
        /// </summary>
        public void RemoveInvalidPressures()
        {
            // The direction comes from the start and stop pressures given to Initialize. Without
            // that call both are 0, direction stays 1, and the sweep is treated as falling.
            int direction = 1;
            if (startPressure < stopPressure)
            {
                direction = -1;
            }

            // The walk runs backwards so that removing index remIndex-1 only shifts entries that
            // were already checked. Example for a rising sweep: -400, -300, -320, -200. At
            // remIndex 2, -320 is below -300, so -300 goes and -400, -320, -200 remains. At
            // remIndex 1, -320 against -400 passes. Index 0 is never removed as the later member
            // of a pair.
            for (int remIndex = Pressures.Count - 1; remIndex > 0; remIndex--)
            {
                // The sign flip makes one test serve both sweep directions. For a rising sweep
                // (direction -1) the test reads Pressures[i] < Pressures[i-1]; for a falling sweep
                // it reads Pressures[i] > Pressures[i-1]. In either case the earlier point of an
                // out-of-order pair is dropped and the later one is kept.
                if (direction * Pressures[remIndex] > direction * Pressures[remIndex - 1])
                {
                    // Every per-pressure list loses the same index, so the lists stay aligned.
                    // RawPressures and RawClicks are not touched here.
                    RemovePressurePoint(remIndex - 1);
                }
            }
        }

        /// <summary>
        /// Gets the calibration click fro the long or small probe respectively
        /// </summary>
        /// <param name="longClick"> flag to check if the tube is long.</param>
        /// <param name="largeDiameter">flag to set the tube as short.</param>
        /// <returns> returns calibration click list.</returns>
        public List<int> CalibrationClick(bool longClick,bool largeDiameter)
        { 
            // The two flags select one of four separate lists. The list itself is returned, so
            // changes made by a caller affect the stored calibration click.
            if(longClick&&largeDiameter)
            {
                return calibrationClickLongLarge;
            }
           else if (longClick)
            {
                return calibrationClickLongSmall;
            }
            else if (largeDiameter)
            {
                return calibrationClickShortLarge;
            }
            //default to small diameter to not break the current program
            return calibrationClickShortSmall;
        }

        /// <summary>
        /// Smooths the data adding an average of the surrounding values using a gausean factor
        /// </summary>
        /// <param name="list">list.</param>
        /// <param name="listSmooth">listSmooth.</param>
        /// <param name="peakpressure">peak pressure.</param>
        private void Smooth2D(List<double> list, ref List<double> listSmooth, double peakpressure)
        {
            int peakIndex;
            try
            {
                // IndexOf needs an exact match. A peak pressure that is NaN or not one of the
                // stored pressures gives -1, and that is mapped to 0, so every point then lies on
                // the "after the peak" side.
                peakIndex = Pressures.IndexOf(peakpressure);
                if (peakIndex < 0)
                {
                    peakIndex = 0;
                }
            }
            catch
            {
                peakIndex = 0;
            }

            listSmooth.Clear();
            // Any exception ends the pass. The smoothed list then keeps only the entries computed
            // so far and can be shorter than Pressures.
            try
            {
                for (int i = 0; i < Pressures.Count; i++)
                {
                    // Find the pressure span, not reaching across the peak pressure.
                    int minPressure = Math.Max(0, i - 2);
                    int maxPressure = Math.Min(i + 2, Pressures.Count - 1);
                    // Points after the peak may not reach back past it, and points at or before
                    // the peak may not reach forward past it, so the peak is not blurred into the
                    // other flank. The peak point itself takes the else branch and averages only
                    // itself and the points before it. Example with peakIndex 5: i = 6 uses
                    // indices 5..8, and i = 5 uses 3..5.
                    if (peakIndex < i)
                    {
                        minPressure = Math.Max(minPressure, peakIndex);
                    }
                    else
                    {
                        maxPressure = Math.Min(maxPressure, peakIndex);
                    }

                    double smooth = 0;
                    double weights = 0;
                    for (int j = minPressure; j <= maxPressure; j++)
                    {
                        // Only the middle column of the 5x5 table is used, so the one-dimensional
                        // weights are 5, 12, 15, 12, 5 for offsets -2..+2. A full window sums to
                        // 49. A lone 1 among zeros smooths to 15/49, about 0.31, at its own
                        // position.
                        double factor = AverageFactor(j - i, 0);
                        weights += factor;
                        smooth += factor * (list[j]);
                    }

                    // The sum is divided by the weights actually used, not by 49, so points at the
                    // edge of the window still give a true weighted mean. Example at i = 0: the
                    // weights are 15+12+5 = 32.
                    listSmooth.Add(smooth / weights);
                }
            }
            catch
            {
                // EMPTY
            }
        }

        /// <summary>
        /// Main function to Smooth the data
        /// </summary>
        public void Smooth()
        {
            // This must run first. MakeAbsorbanceCurves reads absorbancesSmooth, so the 3D
            // smoothing has to exist before the curves are built.
            Smooth3D();

            // The 226Hz curve is split at the adult peak pressure and the 795Hz curve at the child
            // peak pressure. These are read from the result objects, not from the peakPressure
            // field.
            Smooth2D(absorbance226To2K, ref absorbance226To2KSmooth, WbtValuesAdult.TympPeakPressure);
            Smooth2D(absorbance795To2K, ref absorbance795To2KSmooth, WbtValuesChild.TympPeakPressure);

            MakeAbsorbanceCurves();

            // The flag is set last. Until this point the public getters keep returning the raw
            // lists. AddNewData clears the flag again, so any new data needs another Smooth before
            // smoothed values are shown.
            smoothed = true;
        }

        /// <summary>
        /// Builds two absorbance-by-frequency curves from the smoothed matrix. The first is taken
        /// at the sample nearest 0 daPa where the sweep crosses zero. The second is taken at the
        /// sample nearest peakPressure.
        /// </summary>
        private void MakeAbsorbanceCurves()
        {
            // With no pressures both curves are left exactly as they were, including any values
            // from an earlier run.
            if (Pressures.Count == 0)
            {
                return;
            }

            int peakIndex = 0;
            int previousIndex = 0;
            double peakDiff = double.MaxValue;
            AbsorbanceZeroPressure.Clear();
            for (int f = 0; f < Frequencies.Count; f++)
            {
                // The curve is pre-filled with one zero per frequency. If the sweep never crosses
                // zero, the zero-pressure curve stays all zeros.
                AbsorbanceZeroPressure.Add(0);
            }

            // This reuses the field that AddNewData also sets. Seeding it with the first pressure
            // makes the first product P0*P0, which is never negative, so the first sample only
            // counts as a crossing when it is exactly 0.
            previousPressure = Pressures.First();
            for (int i = 0; i < Pressures.Count; i++)
            {
                double currentPressure = Pressures[i];

                // Update the zero pressure curves
                if (currentPressure * previousPressure <= 0)
                {
                    AbsorbanceZeroPressure.Clear();
                    // Of the two samples around the crossing, the one closer to 0 daPa is used.
                    // Example: for -20 followed by 10, the sample at 10 is taken. For -5 followed
                    // by 30, the previous sample at -5 is taken.
                    if (Math.Abs(currentPressure) <= Math.Abs(previousPressure))
                    {
                        for (int f = 0; f < Frequencies.Count; f++)
                        {
                            AbsorbanceZeroPressure.Add(absorbancesSmooth[i][f]);
                        }
                    }
                    else
                    {
                        for (int f = 0; f < Frequencies.Count; f++)
                        {
                            AbsorbanceZeroPressure.Add(absorbancesSmooth[previousIndex][f]);
                        }
                    }
                }

                // Update the peak pressure curves
                if (Math.Abs(currentPressure - peakPressure) < peakDiff)
                {
                    peakDiff = Math.Abs(currentPressure - peakPressure);
                    peakIndex = i;
                }

                previousPressure = currentPressure;
                previousIndex = i;
            }

            AbsorbancePeakPressure.Clear();
            for (int f = 0; f < Frequencies.Count; f++)
            {
                AbsorbancePeakPressure.Add(absorbancesSmooth[peakIndex][f]);
            }
        }

        private void Smooth3D()
        {
            // Each row is emptied before the outer list is cleared. Any caller still holding a row
            // reference from the Absorbances getter therefore sees it become empty, not stale.
            foreach (List<double> innerList in absorbancesSmooth)
            {
                innerList.Clear();
            }

            absorbancesSmooth.Clear();
            // An exception here leaves absorbancesSmooth with the rows finished so far.
            // Absorbance(i, j) and AbsorbanceCount then reflect that shorter matrix once smoothed
            // is set.
            try
            {
                // Each cell becomes a weighted mean over a window of up to 5x5 cells, frequency by
                // pressure. The window is clipped at the matrix edges. Unlike Smooth2D, the window
                // here does cross the peak pressure.
                for (int i = 0; i < Pressures.Count; i++)
                {
                    List<double> pressureAbsorbances = new List<double>();
                    for (int j = 0; j < Frequencies.Count; j++)
                    {
                        // Find the frequency span
                        int minFreq = Math.Max(0, j - 2);
                        int maxFreq = Math.Min(j + 2, Frequencies.Count - 1);
                        int minPress = Math.Max(0, i - 2);
                        int maxPress = Math.Min(i + 2, Pressures.Count - 1);

                        double smooth = 0;
                        double weights = 0;
                        for (int fIndex = minFreq; fIndex <= maxFreq; fIndex++)
                        {
                            for (int pIndex = minPress; pIndex <= maxPress; pIndex++)
                            {
                                double factor = AverageFactor(fIndex - j, pIndex - i);
                                weights += factor;
                                // absorbances must have at least as many rows as Pressures, and
                                // each row at least as many entries as Frequencies. Otherwise the
                                // catch below ends the pass early.
                                smooth += factor * (absorbances[pIndex][fIndex]);
                            }
                        }

                        // The sum is normalised by the weights actually covered. The full table
                        // sums to 159 (row sums 17, 38, 49, 38, 17). At a corner cell only the 3x3
                        // block 15, 12, 5 / 12, 9, 4 / 5, 4, 2 applies, which sums to 68.
                        pressureAbsorbances.Add(smooth / weights);
                    }

                    absorbancesSmooth.Add(pressureAbsorbances);
                }
            }
            catch
            {
                // EMPTY
            }
        }

        /// <summary>
        /// Offsets must lie in -2..+2 on both axes; anything else is outside the 5x5 table. The +2
        /// shift maps offset 0 to the centre cell, which holds the weight 15.
        /// </summary>
        private double AverageFactor(int i, int j)
        {
            return factors[i + 2, j + 2];
        }

        private void RemovePressurePoint(int index)
        {
            // Each list is guarded on its own, so lists of different lengths are tolerated. A list
            // too short for the index is simply left alone.
            if (Pressures.Count > index)
            {
                Pressures.RemoveAt(index);
            }

            if (absorbances.Count > index)
            {
                absorbances.RemoveAt(index);
            }

            if (Compliance226Hz.Count > index)
            {
                Compliance226Hz.RemoveAt(index);
            }

            if (Compliance678Hz.Count > index)
            {
                Compliance678Hz.RemoveAt(index);
            }

            if (Compliance800Hz.Count > index)
            {
                Compliance800Hz.RemoveAt(index);
            }

            if (Compliance1000Hz.Count > index)
            {
                Compliance1000Hz.RemoveAt(index);
            }

            if (ComplianceResonanceFrequency.Count > index)
            {
                ComplianceResonanceFrequency.RemoveAt(index);
            }

            if (Phase226Hz.Count > index)
            {
                Phase226Hz.RemoveAt(index);
            }

            if (Phase678Hz.Count > index)
            {
                Phase678Hz.RemoveAt(index);
            }

            if (Phase800Hz.Count > index)
            {
                Phase800Hz.RemoveAt(index);
            }

            if (Phase1000Hz.Count > index)
            {
                Phase1000Hz.RemoveAt(index);
            }

            if (PhaseResonanceFrequency.Count > index)
            {
                PhaseResonanceFrequency.RemoveAt(index);
            }

            if (absorbance226To2K.Count > index)
            {
                absorbance226To2K.RemoveAt(index);
            }

            if (absorbance795To2K.Count > index)
            {
                absorbance795To2K.RemoveAt(index);
            }

            // Reflectance rows are dropped by the same index. This stays aligned only while
            // ReflectanceData has one row per pressure.
            if (ReflectanceData.Count > index)
            {
                ReflectanceData.RemoveAt(index);
            }
        }

        /// <summary>
        /// Sets the ear volume and its validity on all results
        /// </summary>
        /// <param name="vol">calculated volume.</param>
        /// <param name="isvalid">value validty.</param>
        public void SetVolume(double vol, bool isvalid)
        {
            // Volume and its validity are copied into all seven result objects, so they always
            // agree after this call.
            EarVolume = vol;
            WbtValues1000Hz.Volume = EarVolume;
            WbtValues226Hz.Volume = EarVolume;
            WbtValues678Hz.Volume = EarVolume;
            WbtValues800Hz.Volume = EarVolume;
            WbtValuesResonanceFrequency.Volume = EarVolume;
            WbtValuesAdult.Volume = EarVolume;
            WbtValuesChild.Volume = EarVolume;
            WbtValues1000Hz.IsValidVolume = isvalid;
            WbtValues226Hz.IsValidVolume = isvalid;
            WbtValues678Hz.IsValidVolume = isvalid;
            WbtValues800Hz.IsValidVolume = isvalid;
            WbtValuesResonanceFrequency.IsValidVolume = isvalid;
            WbtValuesAdult.IsValidVolume = isvalid;
            WbtValuesChild.IsValidVolume = isvalid;
        }

        /// <summary>
        /// Clears all the measured data from the object
        /// </summary>
        public void ClearData()
        {
            // Measurement lists and frequencies are emptied. ReflectanceData, ZcCalData, raw
            // clicks, calibration clicks and the result objects keep their contents.
            absorbance226To2K.Clear();
            absorbance795To2K.Clear();
            AbsorbancePeakPressure.Clear();
            absorbances.Clear();
            AbsorbanceZeroPressure.Clear();
            Compliance1000Hz.Clear();
            Compliance226Hz.Clear();
            Compliance678Hz.Clear();
            Compliance800Hz.Clear();
            ComplianceResonanceFrequency.Clear();
            Phase1000Hz.Clear();
            Phase226Hz.Clear();
            Phase678Hz.Clear();
            Phase800Hz.Clear();
            PhaseResonanceFrequency.Clear();
            Pressures.Clear();
            Frequencies.Clear();
            // Re-arms frequency capture so that the next AddNewData starts a fresh frequency list.
            firstDataSet = true;
            ClearAbsDifferenceData();
        }

        /// <summary>
        /// Clears all Absorbance Difference data from the object
        /// </summary>
        /// <param name="clearRange">Default off - set to true if user forced clear took place</param>
        public void ClearAbsDifferenceData(bool clearRange = false)
        {
            // The peak search range goes back to 500..2000 only when requested. A normal clear
            // keeps the range the user set.
            if (clearRange)
            {
                AbsDiffPeakRangeStart = 500;
                AbsDiffPeakRangeEnd = 2000;
            }

            // AbsorbanceDifference starts out null and stays null until it is assigned, hence the
            // conditional call. The list is emptied, not replaced.
            AbsorbanceDifference?.Clear();
            AbsDiffNotchPoint = default(XYPoint);
            AbsDiffPeakPoint = default(XYPoint);
            AbsDiffPeakSize = AbsDiffPeakHeight = AbsDiffNotchRegionEnd = AbsDiffNotchRegionMean
                = AbsDiffNotchRegionStart = double.NaN;
            AbsDiffPeakFound = false;
        }

        #endregion

        #region Deselect / Select

        /// <summary>
        /// Adds the calibration click in the corresponding tube
        /// exists for legacy reasons.
        /// </summary>
        /// <param name="value">value to add.</param>
        /// <param name="longTube">A boolean value for checking if the tube is long.</param>
        /// <param name="largeDiameter">A boolean value to clarify whether the diameter is large.</param>
        public void AddCalibrationClickValue(int value,bool longTube,bool largeDiameter)
        {
            // The flags route the value with the same mapping as CalibrationClick, so a value
            // added here is read back with the same pair of flags.
            if (longTube&&largeDiameter)
            {
                calibrationClickLongLarge.Add(value);
            }
            else if (longTube)
            {
                calibrationClickLongSmall.Add(value);
            }
            else if (largeDiameter)
            {
                calibrationClickShortLarge.Add(value);
            }
            else
            {
                //default to small diameter to not break the current program
                calibrationClickShortSmall.Add(value);
            }
        }

        /// <summary>
        /// Deselecting the current index value
        /// </summary>
        public void Deselect()
        {
            selected = false;
        }

        /// <summary>
        /// Selecting the current index value
        /// </summary>
        public void Select()
        {
            selected = true;
        }

        /// <summary>
        /// checks if the selected is true or false
        /// </summary>
        /// <returns>Returns selection state</returns>
        public bool IsSelected()
        {
            return selected;
        }

        /// <summary>
        /// get the complience values
        /// </summary>
        /// <param name="frequency">frequency value.</param>
        /// <returns>Returns an empty list</returns>
        public List<double> GetComplience(int frequency)
        {
            // Always returns a new empty list, whatever frequency is given.
            return new List<double>();
        }

        #endregion

        #region Manage XML

        /// <summary>
        /// Save the XML elements
        /// </summary>
        /// <param name="parent">xml element root parent.</param>
        public void SaveToXML(XmlElement parent)
        {
            // Frequencies
            // Measurement
            // -- Pressure data
            // -- Reflectance data
            // -- Zc cal data

            if (Pressures.Count <= 0)
            {
                // An empty measurement writes nothing at all, not even the view settings or parent
                // data. Loading such a file gives defaults throughout.
                return;
            }

            XmlElement frequencies = XmlHelper.AddElement(parent, "Frequencies");
            XmlElement measurement = XmlHelper.AddElement(parent, "Measurement");

            foreach (double d in Frequencies)
            {
                XmlHelper.AddElement(frequencies, "Frequency", XmlConvert.ToString(Math.Round(d, 2)));
            }

            // The number of reflectance points written depends on the maximum frequency, capped at
            // 8000, divided by ReflectanceTools.FramSize and reduced by 10. The loops below are
            // inclusive, so spectrumSize + 1 points are written. Each reflectance row must hold at
            // least that many entries.
            int spectrumSize = ReflectanceMaxFrequency > 8000
                             ? (int)Math.Round(8000 / ReflectanceTools.FramSize) - 10
                             : (int)Math.Round(ReflectanceMaxFrequency / ReflectanceTools.FramSize) - 10;
            for (int pIndex = 0; pIndex < Pressures.Count; pIndex++)
            {
                XmlElement current = XmlHelper.AddElement(measurement, "SinglePressureData");
                // Pressures and tymp values are rounded to 2 decimals, and absorbances,
                // reflectance and calibration points to 3. A save and load round trip therefore
                // returns rounded data.
                XmlHelper.AddElement(current, "Pressure", XmlConvert.ToString(Math.Round(Pressures[pIndex], 2)));

                // write tymp data
                XmlElement tymp = XmlHelper.AddElement(current, "TympData");

                XmlHelper.AddElement(tymp, "Compliance226Hz", XmlConvert.ToString(Math.Round(Compliance226Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Compliance678Hz", XmlConvert.ToString(Math.Round(Compliance678Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Compliance800Hz", XmlConvert.ToString(Math.Round(Compliance800Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Compliance1000Hz", XmlConvert.ToString(Math.Round(Compliance1000Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "ComplianceResonanceFrequency", XmlConvert.ToString(Math.Round(ComplianceResonanceFrequency[pIndex], 2)));

                XmlHelper.AddElement(tymp, "Phase226Hz", XmlConvert.ToString(Math.Round(Phase226Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Phase678Hz", XmlConvert.ToString(Math.Round(Phase678Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Phase800Hz", XmlConvert.ToString(Math.Round(Phase800Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Phase1000Hz", XmlConvert.ToString(Math.Round(Phase1000Hz[pIndex], 2)));
                XmlHelper.AddElement(tymp, "PhaseResonanceFrequency", XmlConvert.ToString(Math.Round(PhaseResonanceFrequency[pIndex], 2)));

                // The raw lists are written, not the smoothed ones, so smoothing is redone on
                // load.
                XmlHelper.AddElement(tymp, "Absorbance226To2K", XmlConvert.ToString(Math.Round(absorbance226To2K[pIndex], 2)));
                XmlHelper.AddElement(tymp, "Absorbance795To2K", XmlConvert.ToString(Math.Round(absorbance795To2K[pIndex], 2)));

                // Write Absorbances
                XmlElement abs = XmlHelper.AddElement(current, "Absorbances");
                foreach (double val in absorbances[pIndex])
                {
                    XmlHelper.AddElement(abs, "Absorbance", XmlConvert.ToString(Math.Round(val, 3)));
                }

                // write Reflectance Data
                if (ReflectanceData.Count > pIndex)
                {
                    XmlElement reflectance = XmlHelper.AddElement(current, "Reflectance");
                    for (int fIndex = 0; fIndex <= spectrumSize; fIndex++)
                    {
                        XmlElement reflPnt = XmlHelper.AddElement(reflectance, "ReflPnt");
                        XmlHelper.AddAttribute(reflPnt, "Re", XmlConvert.ToString(Math.Round(ReflectanceData[pIndex][fIndex].Item1, 3)));
                        XmlHelper.AddAttribute(reflPnt, "Im", XmlConvert.ToString(Math.Round(ReflectanceData[pIndex][fIndex].Item2, 3)));
                    }
                }
            }

            // write ZcCalData
            if ((null != ReflectanceData) && (0 < ReflectanceData.Count))
            {
                XmlHelper.AddElement(measurement, "ReflectanceMaxFrequency", XmlConvert.ToString(ReflectanceMaxFrequency));
                XmlElement zcData = XmlHelper.AddElement(measurement, "ZcCalData");
                for (int fIndex = 0; fIndex <= spectrumSize; fIndex++)
                {
                    if (ZcCalData.Count <= fIndex)
                    {
                        break;
                    }

                    XmlElement zcCalPnt = XmlHelper.AddElement(zcData, "ZcCalPnt");
                    XmlHelper.AddAttribute(zcCalPnt, "Re", XmlConvert.ToString(Math.Round(ZcCalData[fIndex].Item1, 3)));
                    XmlHelper.AddAttribute(zcCalPnt, "Im", XmlConvert.ToString(Math.Round(ZcCalData[fIndex].Item2, 3)));
                }
            }

            // Write AbsorbanceDifference results
            XmlElement diffs = XmlHelper.AddElement(measurement, "AbsorbanceDifferences");
            // AbsorbanceDifference must be non-null here; it has no default value.
            foreach (double val in AbsorbanceDifference)
            {
                XmlHelper.AddElement(diffs, "AbsorbanceDifference", XmlConvert.ToString(Math.Round(val, 3)));
            }

            XmlHelper.AddElement(diffs, "PeakPoint_X", XmlConvert.ToString(Math.Round(AbsDiffPeakPoint.X, 3)));
            XmlHelper.AddElement(diffs, "PeakPoint_Y", XmlConvert.ToString(Math.Round(AbsDiffPeakPoint.Y, 3)));
            XmlHelper.AddElement(diffs, "NotchPoint_X", XmlConvert.ToString(Math.Round(AbsDiffNotchPoint.X, 3)));
            XmlHelper.AddElement(diffs, "NotchPoint_Y", XmlConvert.ToString(Math.Round(AbsDiffNotchPoint.Y, 3)));
            XmlHelper.AddElement(diffs, "PeakHeight", XmlConvert.ToString(Math.Round(AbsDiffPeakHeight, 3)));
            XmlHelper.AddElement(diffs, "PeakSize", XmlConvert.ToString(Math.Round(AbsDiffPeakSize, 3)));
            XmlHelper.AddElement(diffs, "NotchRegionLow", XmlConvert.ToString(Math.Round(AbsDiffNotchRegionStart, 3)));
            XmlHelper.AddElement(diffs, "NotchRegionHigh", XmlConvert.ToString(Math.Round(AbsDiffNotchRegionEnd, 3)));
            XmlHelper.AddElement(diffs, "PeakRangeLow", XmlConvert.ToString(Math.Round(AbsDiffPeakRangeStart, 3)));
            XmlHelper.AddElement(diffs, "PeakRangeHigh", XmlConvert.ToString(Math.Round(AbsDiffPeakRangeEnd, 3)));
            XmlHelper.AddElement(diffs, "NotchRegionMean", XmlConvert.ToString(Math.Round(AbsDiffNotchRegionMean, 3)));
            XmlHelper.WriteValue(diffs, "PeakFound", AbsDiffPeakFound.ToString());

            //Writing of Menieres Data

            foreach (MenieresData data in MenieresDatalist)
            {
                XmlElement menielem = XmlHelper.AddElement(measurement, "Menieres");
                XmlHelper.AddAttribute(menielem, "Origin", data.Origin.ToString());
                XmlHelper.AddAttribute(menielem, "Index", data.Index.ToString());
                XmlHelper.AddAttribute(menielem, "Frequency", data.Frequency.ToString());
                XmlHelper.AddAttribute(menielem, "EarSide", data.EarSide.ToString());
                XmlElement point1Elem = XmlHelper.AddElement(menielem, "Point1");
                XmlElement point2Elem = XmlHelper.AddElement(menielem, "Point2");
                XmlHelper.AddElement(point1Elem, "X", XmlConvert.ToString(Math.Round(data.Point1.X, 3)));
                XmlHelper.AddElement(point1Elem, "Y", XmlConvert.ToString(Math.Round(data.Point1.Y, 3)));
                XmlHelper.AddElement(point2Elem, "X", XmlConvert.ToString(Math.Round(data.Point2.X, 3)));
                XmlHelper.AddElement(point2Elem, "Y", XmlConvert.ToString(Math.Round(data.Point2.Y, 3)));
            }

            // Write ViewSettings
            ViewSettings1.SaveToXML(parent, "ViewSettings1");
            ViewSettings2.SaveToXML(parent, "ViewSettings2");
            ViewSettings3.SaveToXML(parent, "ViewSettings3");

            // Write Parent data
            XmlHelper.AddElement(parent, "EarSide", EarSide.ToString());
            XmlHelper.AddElement(parent, "ForcedStart", ForcedStart.ToString().ToLower());
            XmlHelper.AddElement(parent, "IsValidVolume", IsValidVolume.ToString().ToLower());
            XmlHelper.AddElement(parent, "Has3DTLicense", Has3DTLicense.ToString().ToLower());
            XmlHelper.AddElement(parent, "HasWBALicense", HasWBALicense.ToString().ToLower());
            XmlHelper.AddElement(parent, "EarVolume", XmlConvert.ToString(Math.Round(EarVolume, 2)));
            // The stored field is written, so a NaN peak pressure is saved as NaN.
            XmlHelper.WriteValue(parent, "PeakPressure", peakPressure);
            XmlHelper.WriteValue(parent, "ResonanceFrequency", resonanceFrequency);
            XmlHelper.WriteValue(parent, "AgeCategory", AgeCategory);
            XmlHelper.WriteValue(parent, "SelectedAgeCategory", CurrentAgeCategory);
            XmlHelper.WriteValue(parent, "PrematureStopped", PrematureStopped);
            XmlHelper.WriteValue(parent, "ShowNormCurves5To95", ShowNormCurves5To95);
            XmlHelper.WriteValue(parent, "ShowNormCurves10To90", ShowNormCurves10To90);
            XmlHelper.WriteValue(parent, "ShowOverlay1", ShowOverlay1);
            XmlHelper.WriteValue(parent, "ShowOverlay2", ShowOverlay2);
            XmlHelper.WriteValue(parent, "Condition", Condition);

            // Write tymp results
            XmlElement icSummary = XmlHelper.AddElement(measurement, "TympData226Hz");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValues226Hz.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValues226Hz.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValues226Hz.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValues226Hz.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValues226Hz.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValues226Hz.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValues226Hz.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "TympData678Hz");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValues678Hz.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValues678Hz.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValues678Hz.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValues678Hz.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValues678Hz.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValues678Hz.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValues678Hz.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "TympData800Hz");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValues800Hz.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValues800Hz.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValues800Hz.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValues800Hz.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValues800Hz.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValues800Hz.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValues800Hz.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "TympData1000Hz");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValues1000Hz.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValues1000Hz.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValues1000Hz.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValues1000Hz.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValues1000Hz.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValues1000Hz.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValues1000Hz.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "TympDataResonanceFrequency");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValuesResonanceFrequency.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValuesResonanceFrequency.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValuesResonanceFrequency.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValuesResonanceFrequency.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValuesResonanceFrequency.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValuesResonanceFrequency.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValuesResonanceFrequency.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "ChildAbsorbanceData");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValuesChild.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValuesChild.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValuesChild.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValuesChild.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValuesChild.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValuesChild.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValuesChild.RatioGradient);

            icSummary = XmlHelper.AddElement(measurement, "AdultAbsorbanceData");
            XmlHelper.WriteValue(icSummary, "Compliance", WbtValuesAdult.Compliance);
            XmlHelper.WriteValue(icSummary, "Gradient", WbtValuesAdult.Gradient);
            XmlHelper.WriteValue(icSummary, "PressureGradient", WbtValuesAdult.PressureGradient);
            XmlHelper.WriteValue(icSummary, "TympPeakPressure", WbtValuesAdult.TympPeakPressure);
            XmlHelper.WriteValue(icSummary, "Volume", WbtValuesAdult.Volume);
            XmlHelper.WriteValue(icSummary, "VolumeGradient", WbtValuesAdult.VolumeGradient);
            XmlHelper.WriteValue(icSummary, "RatioGradient", WbtValuesAdult.RatioGradient);
        }

        /// <summary>
        /// Initialize the object from the XML tags
        /// </summary>
        /// <param name="element">element from the xml tags.</param>
        public void LoadFromXML(XmlElement element)
        {
            // Frequencies are read first because every AddNewData below passes the same array, and
            // only the first call keeps it.
            XmlNodeList frequenciesNodes = XmlHelper.SelectNodes(element, "Frequencies/Frequency");
            double[] frequencies = new double[frequenciesNodes.Count];
            int freqIndex = 0;
            foreach (XmlElement node in frequenciesNodes)
            {
                frequencies[freqIndex++] = XmlConvert.ToDouble(node.InnerText);
            }

            AbsorbanceDifference = new List<double>();
            foreach (XmlElement node in XmlHelper.SelectNodes(element, "Measurement/AbsorbanceDifferences/AbsorbanceDifference"))
            {
                AbsorbanceDifference.Add(XmlConvert.ToDouble(node.InnerText));
            }

            // When the AbsorbanceDifferences element is absent, the defaults give NaN metrics and
            // a 500..2000 peak range, matching ClearAbsDifferenceData(true).
            XmlElement absorbeldiffelem = XmlHelper.SelectSingleNode(element, "Measurement/AbsorbanceDifferences");
            AbsDiffPeakPoint = new XYPoint(XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakPoint_X", 0.0), XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakPoint_Y", 0.0));
            AbsDiffNotchPoint = new XYPoint(XmlHelper.ReadValue<double>(absorbeldiffelem, "NotchPoint_X", 0.0), XmlHelper.ReadValue<double>(absorbeldiffelem, "NotchPoint_Y", 0.0));
            AbsDiffPeakHeight = XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakHeight", double.NaN);
            AbsDiffPeakSize = XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakSize", double.NaN);
            AbsDiffNotchRegionStart = XmlHelper.ReadValue<double>(absorbeldiffelem, "NotchRegionLow", double.NaN);
            AbsDiffNotchRegionEnd = XmlHelper.ReadValue<double>(absorbeldiffelem, "NotchRegionHigh", double.NaN);
            AbsDiffPeakRangeStart = XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakRangeLow", 500);
            AbsDiffPeakRangeEnd = XmlHelper.ReadValue<double>(absorbeldiffelem, "PeakRangeHigh", 2000);
            AbsDiffNotchRegionMean = XmlHelper.ReadValue<double>(absorbeldiffelem, "NotchRegionMean", double.NaN);
            AbsDiffPeakFound = XmlHelper.ReadValue(absorbeldiffelem, "PeakFound", false);

            MenieresDatalist.Clear();
            foreach (XmlElement node in XmlHelper.SelectElements(element, "Measurement/Menieres"))
            {
                MenieresData data = new MenieresData()
                {
                    Origin = XmlHelper.ReadAttribute<TympCurveType>(node, "Origin", TympCurveType.Compliance),
                    Index = XmlHelper.ReadAttribute<int>(node, "Index", 0),
                    Frequency = XmlHelper.ReadAttribute<int>(node, "Frequency", 0),
                    EarSide = XmlHelper.ReadAttribute<ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide>(node, "EarSide", (ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide)(-1))
                };
                XmlElement point1Elem = XmlHelper.SelectSingleNode(node, "Point1");
                data.Point1 = new XYPoint(XmlHelper.ReadValue<double>(point1Elem, "X", 0.0), XmlHelper.ReadValue<double>(point1Elem, "Y", 0.0));
                XmlElement point2Elem = XmlHelper.SelectSingleNode(node, "Point2");
                data.Point2 = new XYPoint(XmlHelper.ReadValue<double>(point2Elem, "X", 0.0), XmlHelper.ReadValue<double>(point2Elem, "Y", 0.0));
                MenieresDatalist.Add(data);
            }

            // Absorbance
            XmlNodeList absPressureNodes = XmlHelper.SelectNodes(element, "Measurement/SinglePressureData");
            // One buffer serves all pressures. It can be reused because AddNewData copies it, and
            // its size follows the frequency count.
            double[] currentAbsorbance = new double[frequenciesNodes.Count];
            foreach (XmlElement absPressureNode in absPressureNodes)
            {
                XmlNodeList nodes = XmlHelper.SelectNodes(absPressureNode, "Absorbances/Absorbance");
                freqIndex = 0;
                foreach (XmlElement node in nodes)
                {
                    currentAbsorbance[freqIndex++] = XmlConvert.ToDouble(node.InnerText);
                }

                // Each pressure goes through AddNewData, so the lists end up aligned exactly as
                // during a live test. savedData is passed as true.
                AddNewData(
                    XmlHelper.ReadValue<double>(absPressureNode, "Pressure", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Compliance226Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Compliance678Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Compliance800Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Compliance1000Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/ComplianceResonanceFrequency", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Phase226Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Phase678Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Phase800Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Phase1000Hz", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/PhaseResonanceFrequency", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Absorbance226To2K", 0),
                    XmlHelper.ReadValue<double>(absPressureNode, "TympData/Absorbance795To2K", 0),
                    frequencies,
                    currentAbsorbance,
                    false,
                    true);

                XmlNodeList nodesRefl = XmlHelper.SelectNodes(absPressureNode, "Reflectance/ReflPnt");
                // Only pressures with reflectance points add a row, so ReflectanceData can end up
                // shorter than Pressures.
                if (nodesRefl.Count > 0)
                {
                    List<Tuple<double, double>> data = new List<Tuple<double, double>>();
                    foreach (XmlElement node in nodesRefl)
                    {
                        double re = XmlConvert.ToDouble(node.GetAttribute("Re"));
                        double im = XmlConvert.ToDouble(node.GetAttribute("Im"));
                        data.Add(new Tuple<double, double>(re, im));
                    }

                    ReflectanceData.Add(data);
                }
            }

            // reflectance max frequency
            ReflectanceMaxFrequency = XmlHelper.ReadValue(element, "Measurement/ReflectanceMaxFrequency", 0);

            // ZC Cal data
            XmlNodeList zcCalDataNodes = XmlHelper.SelectNodes(element, "Measurement/ZcCalData/ZcCalPnt");
            foreach (XmlElement node in zcCalDataNodes)
            {
                double re = XmlConvert.ToDouble(node.GetAttribute("Re"));
                double im = XmlConvert.ToDouble(node.GetAttribute("Im"));
                ZcCalData.Add(new Tuple<double, double>(re, im));
            }

            // v2.1 insertd view settings
            if (null == ViewSettings1)
            {
                ViewSettings1 = new WideBandTympViewSettings();
                ViewSettings2 = new WideBandTympViewSettings();
                ViewSettings3 = new WideBandTympViewSettings();
            }

            ViewSettings1.LoadFromXML(element, "ViewSettings1");
            ViewSettings2.LoadFromXML(element, "ViewSettings2");
            ViewSettings3.LoadFromXML(element, "ViewSettings3");

            // Load Parent data
            EarSide = XmlHelper.ReadValue(element, "EarSide", ZALNERO.Common.GeneralSuiteAndModuleInterface.EarSide.Left);
            ForcedStart = XmlHelper.ReadValue(element, "ForcedStart", false);
            IsValidVolume = XmlHelper.ReadValue(element, "IsValidVolume", true);
            Has3DTLicense = XmlHelper.ReadValue(element, "Has3DTLicense", true);
            HasWBALicense = XmlHelper.ReadValue(element, "HasWBALicense", true);
            // These parent values must be read after the AddNewData loop, because each add resets
            // EarVolume, peak pressure and resonance frequency to NaN.
            EarVolume = XmlHelper.ReadValue(element, "EarVolume", 0.0);
            // The backing field is set directly. A missing value becomes 0, while a missing
            // resonance frequency stays NaN.
            peakPressure = XmlHelper.ReadValue(element, "PeakPressure", 0.0);
            resonanceFrequency = XmlHelper.ReadValue(element, "ResonanceFrequency", double.NaN);
            AgeCategory = XmlHelper.ReadValue(element, "AgeCategory", AgeCategory.Unspecified);
            CurrentAgeCategory = XmlHelper.ReadValue(element, "SelectedAgeCategory", AgeCategory.Unspecified);
            PrematureStopped = XmlHelper.ReadValue(element, "PrematureStopped", false);
            ShowNormCurves5To95 = XmlHelper.ReadValue(element, "ShowNormCurves5To95", false);
            ShowNormCurves10To90 = XmlHelper.ReadValue(element, "ShowNormCurves10To90", false);
            ShowOverlay1 = XmlHelper.ReadValue(element, "ShowOverlay1", false);
            ShowOverlay2 = XmlHelper.ReadValue(element, "ShowOverlay2", false);
            Condition = XmlHelper.ReadValue(element, "Condition", WBAExampleCondition.Normal);

            WbtValues226Hz.Compliance = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/Compliance", 0.0);
            WbtValues226Hz.Gradient = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/Gradient", Gradient.PressureGradient);
            WbtValues226Hz.PressureGradient = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/PressureGradient", 0.0);
            WbtValues226Hz.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/TympPeakPressure", 0.0);
            WbtValues226Hz.Volume = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/Volume", 0.0);
            WbtValues226Hz.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/VolumeGradient", 0.0);
            // Every result takes the IsValidVolume value loaded above, not a value stored with
            // that result.
            WbtValues226Hz.IsValidVolume = IsValidVolume;
            WbtValues226Hz.RatioGradient = XmlHelper.ReadValue(element, "Measurement/TympData226Hz/RatioGradient", 0.0);

            WbtValues678Hz.Compliance = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/Compliance", 0.0);
            WbtValues678Hz.Gradient = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/Gradient", Gradient.PressureGradient);
            WbtValues678Hz.PressureGradient = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/PressureGradient", 0.0);
            WbtValues678Hz.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/TympPeakPressure", 0.0);
            WbtValues678Hz.Volume = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/Volume", 0.0);
            WbtValues678Hz.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/VolumeGradient", 0.0);
            WbtValues678Hz.IsValidVolume = IsValidVolume;
            WbtValues678Hz.RatioGradient = XmlHelper.ReadValue(element, "Measurement/TympData678Hz/RatioGradient", 0.0);

            WbtValues800Hz.Compliance = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/Compliance", 0.0);
            WbtValues800Hz.Gradient = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/Gradient", Gradient.PressureGradient);
            WbtValues800Hz.PressureGradient = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/PressureGradient", 0.0);
            WbtValues800Hz.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/TympPeakPressure", 0.0);
            WbtValues800Hz.Volume = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/Volume", 0.0);
            WbtValues800Hz.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/VolumeGradient", 0.0);
            WbtValues800Hz.IsValidVolume = IsValidVolume;
            WbtValues800Hz.RatioGradient = XmlHelper.ReadValue(element, "Measurement/TympData800Hz/RatioGradient", 0.0);

            WbtValues1000Hz.Compliance = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/Compliance", 0.0);
            WbtValues1000Hz.Gradient = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/Gradient", Gradient.PressureGradient);
            WbtValues1000Hz.PressureGradient = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/PressureGradient", 0.0);
            WbtValues1000Hz.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/TympPeakPressure", 0.0);
            WbtValues1000Hz.Volume = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/Volume", 0.0);
            WbtValues1000Hz.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/VolumeGradient", 0.0);
            WbtValues1000Hz.IsValidVolume = IsValidVolume;
            WbtValues1000Hz.RatioGradient = XmlHelper.ReadValue(element, "Measurement/TympData1000Hz/RatioGradient", 0.0);

            WbtValuesResonanceFrequency.Compliance = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/Compliance", 0.0);
            WbtValuesResonanceFrequency.Gradient = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/Gradient", Gradient.PressureGradient);
            WbtValuesResonanceFrequency.PressureGradient = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/PressureGradient", 0.0);
            WbtValuesResonanceFrequency.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/TympPeakPressure", 0.0);
            WbtValuesResonanceFrequency.Volume = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/Volume", 0.0);
            WbtValuesResonanceFrequency.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/VolumeGradient", 0.0);
            WbtValuesResonanceFrequency.IsValidVolume = IsValidVolume;
            WbtValuesResonanceFrequency.RatioGradient = XmlHelper.ReadValue(element, "Measurement/TympDataResonanceFrequency/RatioGradient", 0.0);

            WbtValuesChild.Compliance = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/Compliance", 0.0);
            WbtValuesChild.Gradient = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/Gradient", Gradient.PressureGradient);
            WbtValuesChild.PressureGradient = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/PressureGradient", 0.0);
            WbtValuesChild.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/TympPeakPressure", 0.0);
            WbtValuesChild.Volume = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/Volume", 0.0);
            WbtValuesChild.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/VolumeGradient", 0.0);
            WbtValuesChild.IsValidVolume = IsValidVolume;
            WbtValuesChild.RatioGradient = XmlHelper.ReadValue(element, "Measurement/ChildAbsorbanceData/RatioGradient", 0.0);

            // The adult and child peak pressures loaded here are the split points used by the
            // Smooth call at the end.
            WbtValuesAdult.Compliance = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/Compliance", 0.0);
            WbtValuesAdult.Gradient = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/Gradient", Gradient.PressureGradient);
            WbtValuesAdult.PressureGradient = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/PressureGradient", 0.0);
            WbtValuesAdult.TympPeakPressure = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/TympPeakPressure", 0.0);
            WbtValuesAdult.Volume = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/Volume", 0.0);
            WbtValuesAdult.VolumeGradient = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/VolumeGradient", 0.0);
            WbtValuesAdult.IsValidVolume = IsValidVolume;
            WbtValuesAdult.RatioGradient = XmlHelper.ReadValue(element, "Measurement/AdultAbsorbanceData/RatioGradient", 0.0);

            // A TympFreq1 element marks the older flat layout. When it is present, its values
            // override the view settings loaded above.
            if (null != XmlHelper.SelectSingleNode(element, "TympFreq1"))
            {
                ViewSettings1.Frequency = XmlHelper.ReadValue(element, "TympFreq1", WBTSingleTympFrequency.Freq226);
                ViewSettings1.SelectedFrequency = 0; // we must force this one to zero as we do not have writing of it.
                ViewSettings1.ShowB = XmlHelper.ReadValue(element, "Tymp1ShowB", false);
                ViewSettings1.ShowG = XmlHelper.ReadValue(element, "Tymp1ShowG", false);
                ViewSettings1.ShowY = XmlHelper.ReadValue(element, "Tymp1ShowY", true);
                ViewSettings1.ShowP = XmlHelper.ReadValue(element, "Tymp1ShowPhase", false);
                ViewSettings1.ShowCompensated = XmlHelper.ReadValue(element, "ShowCompensatedTymp1", true);
                ViewSettings1.ZoomFactor = XmlHelper.ReadValue(element, "ZoomFactor1", 1);
                ViewSettings1.ShowPeakDifference = false;

                ViewSettings2.Frequency = XmlHelper.ReadValue(element, "TympFreq2", WBTSingleTympFrequency.Freq678);
                ViewSettings2.SelectedFrequency = 0; // we must force this one to zero as we do not have writing of it.
                ViewSettings2.ShowB = XmlHelper.ReadValue(element, "Tymp2ShowB", false);
                ViewSettings2.ShowG = XmlHelper.ReadValue(element, "Tymp2ShowG", false);
                ViewSettings2.ShowY = XmlHelper.ReadValue(element, "Tymp2ShowY", true);
                ViewSettings2.ShowP = XmlHelper.ReadValue(element, "Tymp2ShowPhase", false);
                ViewSettings2.ShowCompensated = XmlHelper.ReadValue(element, "ShowCompensatedTymp2", false);
                ViewSettings2.ZoomFactor = XmlHelper.ReadValue(element, "ZoomFactor2", 1);
                ViewSettings2.ShowPeakDifference = false;

                ViewSettings3.Frequency = XmlHelper.ReadValue(element, "TympFreq3", WBTSingleTympFrequency.Freq800);
                ViewSettings3.SelectedFrequency = 0; // we must force this one to zero as we do not have writing of it.
                ViewSettings3.ShowB = XmlHelper.ReadValue(element, "Tymp3ShowB", false);
                ViewSettings3.ShowG = XmlHelper.ReadValue(element, "Tymp3ShowG", false);
                ViewSettings3.ShowY = XmlHelper.ReadValue(element, "Tymp3ShowY", true);
                ViewSettings3.ShowP = XmlHelper.ReadValue(element, "Tymp3ShowPhase", false);
                ViewSettings3.ShowCompensated = XmlHelper.ReadValue(element, "ShowCompensatedTymp3", false);
                ViewSettings3.ZoomFactor = XmlHelper.ReadValue(element, "ZoomFactor3", 1);
                ViewSettings3.ShowPeakDifference = false;
            }

            // Runs last so that all lists and both split peak pressures are in place. After it,
            // the getters return the smoothed data and the zero and peak absorbance curves are
            // rebuilt.
            Smooth();
        }

        #endregion

        #endregion
    }
}
