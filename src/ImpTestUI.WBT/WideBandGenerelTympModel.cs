/*
 * Keeps per-ear view settings for one numbered tympanogram panel of a wideband tympanometry test,
 * builds the curve that panel plots, and manages a pair of peak markers on that curve.
 * SetWideBandTympanometrySettings seeds both ears' view settings, and the Show properties and On
 * handlers then change them. When peak-difference display is on, these handlers narrow the view to
 * one curve, find peaks through GetWBTCurve and FindPeakPoints, and keep the two markers in
 * PeakPointList. They then copy the markers into the selected test data matrix with
 * StorePeakPoints and announce them through MenieresDataChanged. Every GetWBTCurve call refreshes
 * activeDataMatrix, which StorePeakPoints then writes to. TympControlNumber must be set before the
 * settings, and the settings before most properties.
 */
using System;
using System.Collections.Generic;
using GSI = ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.WBT;
using static ZALNERO.Titan.Suite.Impedance.WBT.WBTExtensions;
using static ZALNERO.Titan.Suite.Impedance.WBT.MenieresTools;

namespace ImpTestUI.WBT
{
    /// <summary>
    /// View model for one panel, chosen by TympControlNumber (1 to 3), showing one ear at a time,
    /// chosen by EarSide.
    /// </summary>
    public class WideBandGenerelTympModel
    {
        /// <summary>
        /// Selected matrix for the current ear; FindWBTData resets it on every GetWBTCurve call,
        /// and StorePeakPoints does nothing while it is null.
        /// </summary>
        private WideBandTympTestDataMatrix activeDataMatrix;

        public GSI.EarSide EarSide { get; set; }

        /// <summary>
        /// Stays -1 until SetWideBandTympanometrySettings supplies the index used to look up test
        /// data.
        /// </summary>
        public int CurrentTestIndex { get; private set; } = -1;

        /// <summary>
        /// Receives the compliance offset that GetWBTCurve does not subtract from the curve; it is
        /// zero when the curve is drawn compensated or has no samples.
        /// </summary>
        public double Compensate { get; set; }
        public WbtViewingOption ActiveMenieresCurve { get; set; }
        public int TympControlNumber { get; set; }
        /// <summary>
        /// Set by OnMoveMenieresMarker and cleared whenever peak-difference display is toggled, so
        /// it marks manual marker placement since the last toggle.
        /// </summary>
        public bool WasMarkerMoved { get; set; }

        public WideBandTympanometrySettings WideBandTympanometrySettings { get; private set; }

        /// <summary>
        /// Rebuilds both ears' view settings from the shared settings, using the Tymp1, Tymp2 or
        /// Tymp3 fields that match TympControlNumber; any other number leaves fresh default
        /// settings.
        /// </summary>
        public void SetWideBandTympanometrySettings(WideBandTympanometrySettings settings, int testIndex)
        {
            WideBandTympanometrySettings = settings;
            CurrentTestIndex = testIndex;

            viewSettingsLeft = new WideBandTympViewSettings();
            viewSettingsRight = new WideBandTympViewSettings();

            // TympControlNumber has to be set before this call, because it selects which group of
            // settings is read.
            if (TympControlNumber == 1)
            {
                viewSettingsLeft.ShowY = settings.Tymp1ShowY;
                viewSettingsLeft.ShowG = settings.Tymp1ShowG;
                viewSettingsLeft.ShowB = settings.Tymp1ShowB;
                viewSettingsLeft.ShowP = settings.Tymp1ShowP;
                viewSettingsLeft.Frequency = settings.FrequencyFirstTymp;
                // A fixed frequency is turned into its number, for example WBTSingleTymp678Hz
                // gives 678, while WBTSelectedFreq takes the stored user frequency; double-tymp
                // modes give 0 here.
                viewSettingsLeft.SelectedFrequency = viewSettingsLeft.Frequency != WBTSingleTympFrequency.WBTSelectedFreq
                                                         ? WBTSingleTympToInt(viewSettingsLeft.Frequency)
                                                         : settings.SelectedFreqFirstTymp;
            }
            if (TympControlNumber == 2)
            {
                viewSettingsLeft.ShowY = settings.Tymp2ShowY;
                viewSettingsLeft.ShowG = settings.Tymp2ShowG;
                viewSettingsLeft.ShowB = settings.Tymp2ShowB;
                viewSettingsLeft.ShowP = settings.Tymp2ShowP;
                viewSettingsLeft.Frequency = settings.FrequencySecondTymp;
                viewSettingsLeft.SelectedFrequency = viewSettingsLeft.Frequency != WBTSingleTympFrequency.WBTSelectedFreq
                                                         ? WBTSingleTympToInt(viewSettingsLeft.Frequency)
                                                         : settings.SelectedFreqSecondTymp;
            }
            if (TympControlNumber == 3)
            {
                viewSettingsLeft.ShowY = settings.Tymp3ShowY;
                viewSettingsLeft.ShowG = settings.Tymp3ShowG;
                viewSettingsLeft.ShowB = settings.Tymp3ShowB;
                viewSettingsLeft.ShowP = settings.Tymp3ShowP;
                viewSettingsLeft.Frequency = settings.FrequencyThirdTymp;
                viewSettingsLeft.SelectedFrequency = viewSettingsLeft.Frequency != WBTSingleTympFrequency.WBTSelectedFreq
                                                         ? WBTSingleTympToInt(viewSettingsLeft.Frequency)
                                                         : settings.SelectedFreqThirdTymp;
            }

            // Peak-difference display always starts off after a settings load.
            viewSettingsLeft.ZoomFactor = settings.ZoomValue;
            viewSettingsLeft.ShowPeakDifference = false;
            // Compensation starts on only when the admittance magnitude curve is shown alone at
            // 226 Hz; any other mix of curves or frequency starts uncompensated.
            viewSettingsLeft.ShowCompensated = viewSettingsLeft.ShowY &&
                                               !viewSettingsLeft.ShowG &&
                                               !viewSettingsLeft.ShowB &&
                                               !viewSettingsLeft.ShowP &&
                                               viewSettingsLeft.Frequency == WBTSingleTympFrequency.WBTSingleTymp226Hz;

            // The right ear starts as a copy of the left, so both ears open with identical view
            // settings.
            viewSettingsLeft.CopyTo(ref viewSettingsRight);
            // Derived after the Show flags are filled; with G and Y both on, G wins because
            // GetActiveCurveType checks G first.
            ActiveMenieresCurve = GetActiveCurveType();
        }

        private WideBandTympViewSettings viewSettingsLeft;

        private WideBandTympViewSettings viewSettingsRight;

        /// <summary>
        /// Any EarSide other than EarLeft selects the right-ear settings; the result is null before
        /// settings load or after Clear.
        /// </summary>
        private WideBandTympViewSettings WideBandTympViewSettings =>
            EarSide == GSI.EarSide.EarLeft ? viewSettingsLeft : viewSettingsRight;

        /// <summary>
        /// The target ear is chosen from the current EarSide property, so EarSide must already name
        /// the ear the settings belong to.
        /// </summary>
        public void SetWideBandTympViewSettings(GSI.EarSide side, WideBandTympViewSettings settings)
        {
            if (EarSide == GSI.EarSide.EarLeft)
                viewSettingsLeft = settings;
            if (EarSide == GSI.EarSide.EarRight)
                viewSettingsRight = settings;
        }


        /// <summary>
        /// The getter reports true when no settings exist, unlike ShowB, ShowG and ShowPhase, which
        /// report false.
        /// </summary>
        public bool ShowY
        {
            get => WideBandTympViewSettings == null || WideBandTympViewSettings.ShowY;
            set
            {
                // Returning on an unchanged value keeps ShowOneCurve from recursing without end,
                // since it assigns these same properties.
                if (WideBandTympViewSettings.ShowY == value)
                    return;
                WideBandTympViewSettings.ShowY = value;
                // Outside peak-difference mode only the flag changes; no curve narrowing or marker
                // work happens.
                if (!ShowMenieres)
                    return;
                if (value)
                {
                    // Turning this curve on hides the others, so their setters run with false and
                    // return early.
                    ShowOneCurve(WbtViewingOption.ShowY);
                }
                else
                    return;

                // The markers are placed anew on the newly shown curve; if the list is still
                // empty, two entries are added first so UpdatePeakPoints can index 0 and 1.
                FindPeakPoints(out var pointLeft, out var pointRight);
                if (PeakPointList.Count == 0)
                {
                    AddPeakPoints(pointLeft, pointRight);
                }

                // This runs even right after AddPeakPoints, so listeners may get
                // MenieresDataChanged twice with the same points.
                UpdatePeakPoints(pointLeft, pointRight);
                StoreLocalSettings();
                StorePeakPoints();
            }
        }

        public bool ShowB
        {
            // Unlike ShowY, turning this on or off clears compensation, which also affects the
            // offset GetWBTCurve applies to the next curve it builds.
            get => WideBandTympViewSettings != null && WideBandTympViewSettings.ShowB;
            set
            {
                if (WideBandTympViewSettings.ShowB == value)
                    return;

                WideBandTympViewSettings.ShowB = value;
                // Conductance, susceptance and phase curves are never left in compensated mode by
                // a toggle.
                ShowCompensated = false;
                
                if (!ShowMenieres)
                    return;
                if (value)
                {
                    ShowOneCurve(WbtViewingOption.ShowB);
                }
                else
                    return;

                FindPeakPoints(out var pointLeft, out var pointRight);
                if (PeakPointList.Count == 0)
                {
                    AddPeakPoints(pointLeft, pointRight);
                }
                UpdatePeakPoints(pointLeft, pointRight);
                StoreLocalSettings();
                StorePeakPoints();
            }
        }

        public bool ShowG
        {
            // Same flow as ShowB, but for the conductance curve.
            get => WideBandTympViewSettings != null && WideBandTympViewSettings.ShowG;
            set
            {
                if (WideBandTympViewSettings.ShowG == value)
                    return;

                WideBandTympViewSettings.ShowG = value;
                ShowCompensated = false;
                
                if (!ShowMenieres)
                    return;
                if (value)
                {
                    ShowOneCurve(WbtViewingOption.ShowG);
                }
                else
                    return;

                FindPeakPoints(out var pointLeft, out var pointRight);
                if (PeakPointList.Count == 0)
                {
                    AddPeakPoints(pointLeft, pointRight);
                }
                UpdatePeakPoints(pointLeft, pointRight);
                StoreLocalSettings();
                StorePeakPoints();
            }
        }

        public bool ShowPhase
        {
            // Same flow as ShowB, but for the phase curve; it maps to the ShowP view flag.
            get => WideBandTympViewSettings != null && WideBandTympViewSettings.ShowP;
            set
            {
                if (WideBandTympViewSettings.ShowP == value)
                    return;

                WideBandTympViewSettings.ShowP = value;
                ShowCompensated = false;
                
                if (!ShowMenieres)
                    return;
                if (value)
                {
                    ShowOneCurve(WbtViewingOption.Phase);
                }
                else
                    return;

                FindPeakPoints(out var pointLeft, out var pointRight);
                if (PeakPointList.Count == 0)
                {
                    AddPeakPoints(pointLeft, pointRight);
                }
                UpdatePeakPoints(pointLeft, pointRight);
                StoreLocalSettings();
                StorePeakPoints();
            }
        }

        /// <summary>
        /// Does nothing when no settings exist, so it can run safely after Clear.
        /// </summary>
        public bool ShowCompensated
        {
            get => WideBandTympViewSettings != null && WideBandTympViewSettings.ShowCompensated;
            set
            {
                if (WideBandTympViewSettings == null)
                    return;
                WideBandTympViewSettings.ShowCompensated = value;
            }
        }

        public int SelectedFrequency
        {
            // Unlike the Show getters, this has no null check and needs view settings to be
            // present.
            get => WideBandTympViewSettings.SelectedFrequency;
            set => WideBandTympViewSettings.SelectedFrequency = value;
        }

        /// <summary>
        /// Peak-difference mode is stored in the view settings as ShowPeakDifference, so each ear
        /// keeps its own on/off state.
        /// </summary>
        public bool ShowMenieres
        {
            get => WideBandTympViewSettings.ShowPeakDifference;
                set => WideBandTympViewSettings.ShowPeakDifference = value;
        }

        public WBTSingleTympFrequency WideBandTympFrequency
        {
            // -1 cast to the enum stands for no settings; GetWBTCurve and GetMenieresFrequency
            // test for this value.
            get => WideBandTympViewSettings?.Frequency ?? (WBTSingleTympFrequency)(-1);
            set => WideBandTympViewSettings.Frequency = value;
        }

        public double ZoomFactor
        {
            get => WideBandTympViewSettings?.ZoomFactor ?? 1;
            set
            {
                // Changes smaller than 0.1 are ignored, for example going from 1.0 to 1.05 leaves
                // the zoom at 1.0.
                if (Math.Abs(WideBandTympViewSettings.ZoomFactor - value) < .1)
                    return;
                WideBandTympViewSettings.ZoomFactor = value;
            }
        }

        /// <summary>
        /// Mirrors activeDataMatrix and is assigned alongside it in FindWBTData, so it also changes
        /// on every GetWBTCurve call.
        /// </summary>
        public WideBandTympTestDataMatrix PublicDataMatrix;

        /// <summary>
        /// Filled only when a curve is built in resonance-frequency mode, and then used for that
        /// mode's compensation factor.
        /// </summary>
        public double ResonanceFrequency { get; set; } = double.NaN;

        /// <summary>
        /// Raised with the lower and upper marker points whenever markers are added, moved,
        /// reloaded or removed.
        /// </summary>
        public event Action<GSI.XYPoint, GSI.XYPoint> MenieresDataChanged;

        /// <summary>
        /// The working marker record; StorePeakPoints puts a copy of it in the matrix, while
        /// RemovePeakPoints resets this instance.
        /// </summary>
        public MenieresData MenieresData { get; set; } = new MenieresData();

        /// <summary>
        /// With None, keeps the first shown curve in the order G, Y, B, phase and hides the rest,
        /// or shows G if none is shown; with a given curve, shows only that one.
        /// </summary>
        private void ShowOneCurve(WbtViewingOption curve = WbtViewingOption.None)
        {
            if (curve == WbtViewingOption.None)
            {
                if (ShowG)
                {
                    ShowY = ShowB = ShowPhase = false;
                }
                else if (ShowY)
                {
                    ShowG = ShowB = ShowPhase = false;
                }
                else if (ShowB)
                {
                    ShowG = ShowY = ShowPhase = false;
                }
                else if (ShowPhase)
                {
                    ShowG = ShowY = ShowB = false;
                }
                else
                {
                    // When peak-difference mode is on, this assignment goes through the ShowG
                    // setter, which reruns ShowOneCurve and places markers on the G curve.
                    ShowG = true;
                }
            }
            
            else if (curve == WbtViewingOption.ShowG)
            {
                ShowG = true;
                ShowY = ShowB = ShowPhase = false;
            }
            else if (curve == WbtViewingOption.ShowY)
            {
                ShowY = true;
                ShowG = ShowB = ShowPhase = false;
            }
            else if (curve == WbtViewingOption.ShowB)
            {
                ShowB = true;
                ShowG = ShowY = ShowPhase = false;
            }
            else if (curve == WbtViewingOption.Phase)
            {
                ShowPhase = true;
                ShowG = ShowY = ShowB = false;
            }

            // These checks run in sequence, so if several flags were still set the last match
            // wins: phase over G over B over Y.
            if (ShowY)
            {
                ActiveMenieresCurve = WbtViewingOption.ShowY;
            }
            if (ShowB)
            {
                ActiveMenieresCurve = WbtViewingOption.ShowB;
            }
            if (ShowG)
            {
                ActiveMenieresCurve = WbtViewingOption.ShowG;
            }
            if (ShowPhase)
            {
                ActiveMenieresCurve = WbtViewingOption.Phase;
            }
        }


        /// <summary>
        /// Peaks are searched on the active curve at the current selected frequency, once on the
        /// left side and once on the right.
        /// </summary>
        private void FindPeakPoints(out GSI.XYPoint pointLeft, out GSI.XYPoint pointRight)
        {
            IList<GSI.XYPoint> activeCurve = GetWBTCurve(ActiveMenieresCurve, SelectedFrequency);

            pointLeft = GetPeak(activeCurve, CurveTools.PeakSide.Left);
            pointRight = GetPeak(activeCurve, CurveTools.PeakSide.Right);

            // If either peak fails the validity check, both markers fall back to the curve values
            // at pressures -100 and 100.
            if (!pointLeft.IsValidMenieresPoint() || !pointRight.IsValidMenieresPoint())
            {
                pointLeft = activeCurve.GetAt(-100.0);
                pointRight = activeCurve.GetAt(100.0);
            }
        }

        /// <summary>
        /// The code here fills this with exactly two entries, the lower marker at index 0 and the
        /// upper at index 1, or leaves it empty.
        /// </summary>
        public List<GSI.XYPoint> PeakPointList = new List<GSI.XYPoint>();

        /// <summary>
        /// Appends rather than replaces, so callers add only when the list is empty or was just
        /// cleared.
        /// </summary>
        private void AddPeakPoints(GSI.XYPoint pointLeft, GSI.XYPoint pointRight)
        {
            PeakPointList.Add(pointLeft);
            PeakPointList.Add(pointRight);
            MenieresDataChanged?.Invoke(pointLeft, pointRight);
        }

        /// <summary>
        /// Needs at least two entries already present, or the indexer throws.
        /// </summary>
        private void UpdatePeakPoints(GSI.XYPoint pointLeft, GSI.XYPoint pointRight)
        {
            PeakPointList[0] = pointLeft;
            PeakPointList[1] = pointRight;
            MenieresDataChanged?.Invoke(pointLeft, pointRight);
        }

        /// <summary>
        /// Removes the working record from every data line of the current ear, then empties the
        /// list and announces the reset points. It does nothing if there is no test data at
        /// CurrentTestIndex.
        /// </summary>
        public void RemovePeakPoints()
        {
            TestData testData = TestDataManager.Instance().GetTestData(CurrentTestIndex);
            if (testData == null)
                return;

            var test = (WideBandTympanometryTestData)testData;
            // The cast assumes the test data at CurrentTestIndex is wideband tympanometry data.
            foreach (var data in test.GetWideBandTestDataLine(EarSide))
            {
                data.MenieresDatalist.Remove(MenieresData);
            }

            PeakPointList.Clear();
            MenieresData.Reset();
            MenieresDataChanged?.Invoke(MenieresData.Point1, MenieresData.Point2);

        }


        /// <summary>
        /// Copies panel number, shown curve type, frequency and ear into the working record;
        /// StorePeakPoints matches stored entries on the ear and panel number.
        /// </summary>
        private void StoreLocalSettings()
        {
            MenieresData.Index = TympControlNumber;
            MenieresData.Origin = GetActiveMenieresType();
            MenieresData.Frequency = GetMenieresFrequency();
            MenieresData.EarSide = EarSide;
        }

        /// <summary>
        /// Replaces this ear and panel's marker entry in the active matrix: it removes the first
        /// match, then adds a copy of the working record if two markers exist, or resets the record
        /// otherwise.
        /// </summary>
        private void StorePeakPoints()
        {
            MenieresData localData = null;
            if (activeDataMatrix == null)
                return;
            // Only the first match is removed, so a single entry per ear and panel is expected.
            foreach (var menieresData in activeDataMatrix.MenieresDatalist)
            {
                if (menieresData.EarSide == EarSide && menieresData.Index == TympControlNumber)
                {
                    localData = menieresData;
                    break;
                }
            }

            if (localData != null)
                activeDataMatrix.MenieresDatalist.Remove(localData);

            // A copy is stored so that later edits to MenieresData do not change the matrix entry.
            if (PeakPointList.Count == 2)
            {
                StoreLocalSettings();
                MenieresData.Point1 = PeakPointList[0];
                MenieresData.Point2 = PeakPointList[1];
                activeDataMatrix.MenieresDatalist.Add(MenieresData.Copy());
            }
            else
            {
                // With no markers nothing is added back, so turning the markers off also removes
                // the persisted entry.
                MenieresData.Reset();
            }

        }

        /// <summary>
        /// Restores markers for this panel from a matrix, using the first entry with this panel's
        /// number and two valid points. If no entry matches, the list stays empty.
        /// </summary>
        public void LoadPeakPoints(WideBandTympTestDataMatrix data)
        {
            PeakPointList.Clear();

            // Double-tymp modes do not support markers, so peak-difference mode is switched off
            // for them.
            if (WideBandTympFrequency == WBTSingleTympFrequency.WBTDoubleTympFrom678Hz || WideBandTympFrequency == WBTSingleTympFrequency.WBTDoubleTympFrom226Hz || WideBandTympFrequency == WBTSingleTympFrequency.WBTDoubleTympFrom795Hz)
            {
                ShowMenieres = false;
                return;
            }

            foreach (var menieresData in data.MenieresDatalist)
            {
                // Entries are matched on panel number only, not on ear side.
                if (menieresData.Index == TympControlNumber && menieresData.Point1.IsValidMenieresPoint() && menieresData.Point2.IsValidMenieresPoint())
                {
                    ActiveMenieresCurve = GetActiveCurveType();
                    if (ShowB || ShowG || ShowPhase)
                        ShowCompensated = false;

                    // If no curve is shown, or the shown curve type differs from the one the entry
                    // was saved for, peaks are found again on the current curve and the saved
                    // points are not used.
                    if (GetActiveMenieresType() == TympCurveType.None || menieresData.Origin != GetActiveMenieresType())
                    {
                        FindPeakPoints(out GSI.XYPoint pointLeft, out GSI.XYPoint pointRight);
                        PeakPointList.Add(new GSI.XYPoint(pointLeft.X, pointLeft.Y));
                        PeakPointList.Add(new GSI.XYPoint(pointRight.X, pointRight.Y));
                        MenieresData = menieresData.Copy();
                        MenieresDataChanged?.Invoke(pointLeft, pointRight);
                    }
                    else
                    {
                        PeakPointList.Add(new GSI.XYPoint(menieresData.Point1.X, menieresData.Point1.Y));
                        PeakPointList.Add(new GSI.XYPoint(menieresData.Point2.X, menieresData.Point2.Y));
                        MenieresData = menieresData.Copy();
                        MenieresDataChanged?.Invoke(MenieresData.Point1, MenieresData.Point2);
                    }
                    return;
                }
            }
        }


        /// <summary>
        /// The matrix's own age category wins unless it is None, in which case the client's
        /// category from LogicManager is used.
        /// </summary>
        private AgeCategory CurrentAgeCategory()
        {
            if (activeDataMatrix != null && activeDataMatrix.AgeCategory != AgeCategory.None)
                return activeDataMatrix.AgeCategory;
            return LogicManager.Instance().GetClientAgeCategory();
        }



        /// <summary>
        /// Checks run in the order G, Y, B, phase, so the first shown curve decides the result.
        /// </summary>
        public TympCurveType GetActiveMenieresType()
        {
            if (ShowG)
                return TympCurveType.G;
            if (ShowY)
                return TympCurveType.Y;
            if (ShowB)
                return TympCurveType.B;
            if (ShowPhase)
                return TympCurveType.Phase;

            return TympCurveType.None;
        }

        /// <summary>
        /// Same priority as GetActiveMenieresType, returning the viewing option instead of the
        /// curve type.
        /// </summary>
        public WbtViewingOption GetActiveCurveType()
        {
            if (ShowG)
                return WbtViewingOption.ShowG;
            if (ShowY)
                return WbtViewingOption.ShowY;
            if (ShowB)
                return WbtViewingOption.ShowB;
            if (ShowPhase)
                return WbtViewingOption.Phase;
            return WbtViewingOption.None;
        }

        /// <summary>
        /// Only 0, 1, 2, 4, 8, 16, 32, 64 and 128 have their own index; any other value, for
        /// example 3, falls back to the same index as 1.
        /// </summary>
        public TympZoomIndex IntToZoomIndex(int zoom)
        {
            switch (zoom)
            {
                case 0:
                    return TympZoomIndex._025;
                case 1:
                    return TympZoomIndex._05;
                case 2:
                    return TympZoomIndex._1;
                case 4:
                    return TympZoomIndex._2;
                case 8:
                    return TympZoomIndex._4;
                case 16:
                    return TympZoomIndex._8;
                case 32:
                    return TympZoomIndex._16;
                case 64:
                    return TympZoomIndex._32;
                case 128:
                    return TympZoomIndex._64;
                
                default:
                    return TympZoomIndex._05;
            }
        }

        /// <summary>
        /// Returns the first selected data line for the current ear, or null if the test data is
        /// missing, not exactly of the wideband type, or has no selected line.
        /// </summary>
        public WideBandTympTestDataMatrix GetWideBandTympTestDataMatrix()
        {
            TestData testData = TestDataManager.Instance().GetTestData(CurrentTestIndex);
            if (testData == null)
                return null;

            // The exact type comparison leaves out subclasses of the wideband test data type.
            if (testData.GetType() == typeof(WideBandTympanometryTestData))
            {
                var test = (WideBandTympanometryTestData)testData;
                var dataLines = test.GetAllWbtDataLines(EarSide);

                foreach (var matrix in dataLines)
                {
                    if (matrix.IsSelected())
                        return matrix;
                }
            }
            return null;
        }

        /// <summary>
        /// A fixed frequency is converted to its number, while the selected-frequency mode or the
        /// no-settings value gives SelectedFrequency.
        /// </summary>
        private int GetMenieresFrequency()
        {
            if (WideBandTympFrequency != (WBTSingleTympFrequency)(-1) && WideBandTympFrequency != WBTSingleTympFrequency.WBTSelectedFreq)
                return WBTSingleTympFrequencyToInt(WideBandTympFrequency);

            return SelectedFrequency;
        }

        /// <summary>
        /// Searches Results for the first selected matrix of the current ear and sets both the
        /// private and public references, or leaves both null if none match.
        /// </summary>
        void FindWBTData()
        {
            TestData testData = TestDataManager.Instance().GetTestData(CurrentTestIndex);
            var test = (WideBandTympanometryTestData)testData;
            activeDataMatrix = null;
            PublicDataMatrix = null;
            foreach (var matrix in test.Results)
            {
                if (matrix.IsSelected() && matrix.EarSide == EarSide)
                {
                    activeDataMatrix = matrix;
                    PublicDataMatrix = matrix;
                    break;
                }
            }
        }
        

        /// <summary>
        /// Builds the pressure-indexed points of one curve kind (Y, B, G or phase) for the current
        /// frequency mode; frequency is used only in selected-frequency mode or when no settings
        /// exist.
        /// </summary>
        public List<GSI.XYPoint> GetWBTCurve(WbtViewingOption curve, int frequency = 0)
        {
            // The selected matrix for the current ear is searched on every call. If no test data
            // exists at CurrentTestIndex, the cast makes this fail. If nothing matches, no
            // curve is returned.
            FindWBTData();
            if (activeDataMatrix == null)
                return null;

            List<double> resonanceFrequencyCompliance, resonanceFrequencyPhase;
            List<double> pressures = activeDataMatrix.Pressures;
            // Fixed modes read stored per-frequency lists; the selected-frequency mode and the
            // no-settings value go to the else branch, which computes admittance from reflectance
            // data.
            if (WideBandTympFrequency != WBTSingleTympFrequency.WBTSelectedFreq && WideBandTympFrequency != (WBTSingleTympFrequency)(-1))
            {
                switch (WideBandTympFrequency)
                {
                    case WBTSingleTympFrequency.WBTSingleTymp226Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Compliance226Hz;
                        resonanceFrequencyPhase = activeDataMatrix.Phase226Hz;
                        break;
                    case WBTSingleTympFrequency.WBTSingleTymp678Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Compliance678Hz;
                        resonanceFrequencyPhase = activeDataMatrix.Phase678Hz;
                        break;
                    case WBTSingleTympFrequency.WBTSingleTymp800Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Compliance800Hz;
                        resonanceFrequencyPhase = activeDataMatrix.Phase800Hz;
                        break;
                    case WBTSingleTympFrequency.WBTSingleTymp1000Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Compliance1000Hz;
                        resonanceFrequencyPhase = activeDataMatrix.Phase1000Hz;
                        break;
                    // Only this mode updates ResonanceFrequency, and the value is needed later for
                    // this mode's compensation factor.
                    case WBTSingleTympFrequency.WBTDoubleTympFromResonanceFreq:
                        ResonanceFrequency = activeDataMatrix.ResonanceFrequency;
                        resonanceFrequencyCompliance = activeDataMatrix.ComplianceResonanceFrequency;
                        resonanceFrequencyPhase = activeDataMatrix.PhaseResonanceFrequency;
                        break;
                    case WBTSingleTympFrequency.WBTDoubleTympFrom226Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Absorbance226To2K;
                        resonanceFrequencyPhase = activeDataMatrix.Phase226Hz;
                        break;
                    case WBTSingleTympFrequency.WBTDoubleTympFrom795Hz:
                        resonanceFrequencyCompliance = activeDataMatrix.Absorbance795To2K;
                        resonanceFrequencyPhase = activeDataMatrix.Phase226Hz;
                        break;
                    // The age check picks the absorbance range: ages from school upward use the
                    // 226 Hz list, while younger or unknown ages use the 795 Hz list.
                    case WBTSingleTympFrequency.WBTDoubleTympFrom678Hz:
                        if (IsOlderThan6Months())
                        {
                            resonanceFrequencyCompliance = activeDataMatrix.Absorbance226To2K;
                            resonanceFrequencyPhase = activeDataMatrix.Phase226Hz;
                        }
                        else
                        {
                            resonanceFrequencyCompliance = activeDataMatrix.Absorbance795To2K;
                            resonanceFrequencyPhase = activeDataMatrix.Phase226Hz;
                        }
                        break;
                    default:
                        resonanceFrequencyCompliance = new List<double>();
                        resonanceFrequencyPhase = new List<double>();
                        break;
                }
            }
            else
            {
                // Admittance is computed only when every pressure step has reflectance data;
                // otherwise the curve comes back empty.
                if (activeDataMatrix.Pressures.Count == activeDataMatrix.ReflectanceData.Count)
                {
                    ReflectanceTools.CalculateAdmittance(activeDataMatrix.ReflectanceData, activeDataMatrix.ZcCalData,
                                                         frequency, out resonanceFrequencyCompliance,
                                                         out resonanceFrequencyPhase);
                }
                else
                {
                    resonanceFrequencyCompliance = new List<double>();
                    resonanceFrequencyPhase = new List<double>();
                }
            }

            int сount = resonanceFrequencyCompliance.Count;
            double resonanceFrequencyСompensate;
            // An empty curve gets no offset, and Compensate is set to 0.
            if (resonanceFrequencyCompliance.Count == 0)
            {
                resonanceFrequencyСompensate = 0;
                Compensate = 0;
            }
            else
            {
                // The offset defaults to the first compliance sample, and fixed modes replace it
                // with a multiple of the 226 Hz volume. Compensated mode subtracts it from the Y
                // curve, and uncompensated mode stores it in Compensate instead.
                if (ShowCompensated)
                {
                    resonanceFrequencyСompensate = resonanceFrequencyCompliance[0];
                    Compensate = 0;
                    // For 678 Hz the factor is 3, so a 226 Hz volume of 0.5 gives an offset of
                    // 1.5; modes without a case keep the first compliance sample.
                    switch (WideBandTympFrequency)
                    {
                        case WBTSingleTympFrequency.WBTSingleTymp226Hz:
                            resonanceFrequencyСompensate = 1 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp678Hz:
                            resonanceFrequencyСompensate = 3 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp800Hz:
                            resonanceFrequencyСompensate = 3.5398230088495577 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp1000Hz:
                            resonanceFrequencyСompensate = 4.424778761061947 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSelectedFreq:
                            resonanceFrequencyСompensate = SelectedFrequency / 226.0 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTDoubleTympFromResonanceFreq:
                            resonanceFrequencyСompensate = ResonanceFrequency / 226.0 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                    }
                }
                else
                {
                    // Uncompensated mode mirrors the branch above, but the offset goes to
                    // Compensate and the curve is left unshifted.
                    resonanceFrequencyСompensate = 0;
                    Compensate = resonanceFrequencyCompliance[0];
                    switch (WideBandTympFrequency)
                    {
                        case WBTSingleTympFrequency.WBTSingleTymp226Hz:
                            Compensate = 1 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp678Hz:
                            Compensate = 3 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp800Hz:
                            Compensate = 3.5398230088495577 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSingleTymp1000Hz:
                            Compensate = 4.424778761061947 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTSelectedFreq:
                            Compensate = SelectedFrequency / 226.0 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                        case WBTSingleTympFrequency.WBTDoubleTympFromResonanceFreq:
                            Compensate = ResonanceFrequency / 226.0 * activeDataMatrix.WbtValues226Hz.Volume;
                            break;
                    }
                }
            }

            double compensatedCompliance = 0;
            double compensatedPhase = 0;

            List<GSI.XYPoint> curveData = new List<GSI.XYPoint>();

            // The loop runs over the compliance count and reads pressures and phases at the same
            // index, so those lists must be at least as long.
            for (int i = 0; i < сount; i++)
            {
                // Y points are compliance minus the offset chosen above.
                if (curve == WbtViewingOption.ShowY)
                    curveData.Add(new GSI.XYPoint(pressures[i], resonanceFrequencyCompliance[i] - resonanceFrequencyСompensate));

                if (curve == WbtViewingOption.Phase)
                    curveData.Add(new GSI.XYPoint(pressures[i], resonanceFrequencyPhase[i]));

                // In compensated mode, the first sample's sine and cosine parts become baselines
                // that are subtracted from every B and G point.
                if (i == 0 && ShowCompensated)
                {
                    compensatedCompliance = resonanceFrequencyCompliance[i] * Math.Sin(resonanceFrequencyPhase[0]);
                    compensatedPhase = resonanceFrequencyCompliance[i] * Math.Cos(resonanceFrequencyPhase[0]);
                }

                // B uses compliance times the sine of the phase and G uses compliance times the
                // cosine, each minus its baseline, which is zero when uncompensated.
                double admittanceCompliance = resonanceFrequencyCompliance[i] * Math.Sin(resonanceFrequencyPhase[i]) - compensatedCompliance;
                double admittancePhase = resonanceFrequencyCompliance[i] * Math.Cos(resonanceFrequencyPhase[i]) - compensatedPhase;
                if (curve == WbtViewingOption.ShowG)
                    curveData.Add(new GSI.XYPoint(pressures[i], admittancePhase));

                if (curve == WbtViewingOption.ShowB)
                    curveData.Add(new GSI.XYPoint(pressures[i], admittanceCompliance));
            }

            return curveData;

        }

        /// <summary>
        /// Reports true when no view settings exist; otherwise only the three double-tymp modes
        /// count as not single-frequency.
        /// </summary>
        public bool IsSingleFrequency()
        {
            if (WideBandTympViewSettings == null)
                return true;

            return WideBandTympFrequency != WBTSingleTympFrequency.WBTDoubleTympFrom226Hz &&
                   WideBandTympFrequency != WBTSingleTympFrequency.WBTDoubleTympFrom795Hz &&
                   WideBandTympFrequency != WBTSingleTympFrequency.WBTDoubleTympFrom678Hz;

        }

        /// <summary>
        /// Maps the four fixed single frequencies to their numbers; every other mode gives 0.
        /// </summary>
        public int WBTSingleTympToInt(WBTSingleTympFrequency freq)
        {
            if (freq == WBTSingleTympFrequency.WBTSingleTymp226Hz)
                return 226;
            if (freq == WBTSingleTympFrequency.WBTSingleTymp678Hz)
                return 678;
            if (freq == WBTSingleTympFrequency.WBTSingleTymp800Hz)
                return 800;
            if (freq == WBTSingleTympFrequency.WBTSingleTymp1000Hz)
                return 1000;

            return 0;
        }

        /// <summary>
        /// Each fixed single frequency has its own step value, for example 226 Hz gives 250; every
        /// other mode gives 0.
        /// </summary>
        public int GetNearestFrequencyStep()
        {
            switch (WideBandTympFrequency)
            {
                case WBTSingleTympFrequency.WBTSingleTymp226Hz:
                    return 250;
                case WBTSingleTympFrequency.WBTSingleTymp678Hz:
                    return 700;
                case WBTSingleTympFrequency.WBTSingleTymp800Hz:
                    return 800;
                case WBTSingleTympFrequency.WBTSingleTymp1000Hz:
                    return 1000;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Unknown or None categories count as not older, the same as the infant categories.
        /// </summary>
        public bool IsOlderThan6Months()
        {
            AgeCategory ageCat = CurrentAgeCategory();
            switch (ageCat)
            {
                case AgeCategory.Neonate:
                case AgeCategory.Infant:
                case AgeCategory.YoungInfant:
                    return false;
                case AgeCategory.School:
                case AgeCategory.Child:
                case AgeCategory.Adult:
                case AgeCategory.Senior:
                    return true;
                default:
                    return false;
            }
        }

        public void OnSelectTympFrequency(WBTSingleTympFrequency tympFrequency, int selectFrequency)
        {
        }

        public void OnSelectTympCurve(WbtViewingOption curves)
        {

        }

        /// <summary>
        /// Rebuilds the active curve with the new compensation and moves both markers to the new
        /// curve values at their stored pressures. This needs two markers already in place.
        /// </summary>
        public void OnShowTympCompensated(bool show)
        {
            ShowCompensated = show;

            if (!ShowMenieres)
                return;

            var activeCurve = GetWBTCurve(ActiveMenieresCurve,SelectedFrequency);
            // Markers are placed again at the X values of the stored record, so the marker
            // pressures stay the same and only their heights follow the new offset.
            PeakPointList[0] = activeCurve.GetAt(MenieresData.Point1.X);
            PeakPointList[1] = activeCurve.GetAt(MenieresData.Point2.X);
            StoreLocalSettings();
            StorePeakPoints();
            MenieresDataChanged?.Invoke(MenieresData.Point1, MenieresData.Point2);
        }

        /// <summary>
        /// Turning on reduces the view to one curve, discards any earlier markers, places fresh
        /// peaks and stores them. Turning off removes the markers, and the store step then deletes
        /// the matrix entry.
        /// </summary>
        public void OnShowPeakDifferences(bool show)
        {
            ShowMenieres = show;
            if (show)
            {
                WasMarkerMoved = false;
                // ShowMenieres is already true here, so any setter that ShowOneCurve calls may
                // itself place markers before the code below replaces them.
                ShowOneCurve();
                // Removing first keeps AddPeakPoints from appending beyond two entries.
                if (PeakPointList.Count >= 2)
                {
                    RemovePeakPoints();
                }
                FindPeakPoints(out GSI.XYPoint pointLeft, out GSI.XYPoint pointRight);
                AddPeakPoints(pointLeft, pointRight);

                StoreLocalSettings();
                StorePeakPoints();
            }
            else
            {
                // With the list emptied, StorePeakPoints removes this ear and panel's entry and
                // resets the working record.
                WasMarkerMoved = false;
                RemovePeakPoints();
                StoreLocalSettings();
                StorePeakPoints();
            }
        }
        
        /// <summary>
        /// Moves the lower marker to the curve value at the given pressure, or the upper marker for
        /// any other marker type. The list must already hold two points.
        /// </summary>
        public void OnMoveMenieresMarker(TympMarkerType markerType, double value)
        {
            WasMarkerMoved = true;
            var activeCurve = GetWBTCurve(ActiveMenieresCurve, SelectedFrequency);
            if (markerType == TympMarkerType.Lower)
            {
                PeakPointList[0] = activeCurve.GetAt(value);
            }
            else
            {
                PeakPointList[1] = activeCurve.GetAt(value);
            }

            // StorePeakPoints runs StoreLocalSettings itself when two markers exist, so the stored
            // frequency and curve type stay current.
            StorePeakPoints();
            MenieresDataChanged?.Invoke(PeakPointList[0], PeakPointList[1]);
        }

        /// <summary>
        /// Saves the current ear's view settings on the selected matrix, in the slot matching this
        /// panel's number; panel numbers other than 1 to 3, or a missing matrix, change nothing.
        /// </summary>
        public void OnTestStart()
        {
            var matrix = GetWideBandTympTestDataMatrix();
            if (TympControlNumber == 1 && matrix != null)
                matrix.ViewSettings1 = WideBandTympViewSettings;
            if (TympControlNumber == 2 && matrix != null)
                matrix.ViewSettings2 = WideBandTympViewSettings;
            if (TympControlNumber == 3 && matrix != null)
                matrix.ViewSettings3 = WideBandTympViewSettings;
        }

        /// <summary>
        /// After this, the Show getters report the no-settings values, and SelectedFrequency and
        /// ShowMenieres need new settings before use.
        /// </summary>
        public void Clear()
        {
            activeDataMatrix = null;
            WideBandTympanometrySettings = null;
            viewSettingsLeft = null;
            viewSettingsRight = null;
            PublicDataMatrix = null;
        }
    }
}
