/*
 * A Windows Forms control that draws one speech audiometry graph or two side by side, plotting
 * intensity on the X axis against score on the Y axis. Most public properties store a value, copy
 * it into the shared RenderContext (its SpeechDataContext or AudiometerState) and call Invalidate,
 * so the next OnPaint hands every SpeechGraph, the coordinate system and that context to the
 * current paint strategy. Switching between single and dual view rebuilds the graph list, value
 * calculator, coordinate system, mouse context, mouse behavior and paint strategy together. Mouse
 * events go to a swappable MouseBehavior, and added data sets have their change events hooked so
 * that edits trigger a repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.AUD.AUDData;
using ZALNERO.AUD.AUDData.DataSets;
using ZALNERO.AUD.AUDUIControls.Components.Behavior;
using ZALNERO.AUD.AUDUIControls.Components.Calculators.ValueCalculators;
using ZALNERO.AUD.AUDUIControls.Components.Model;
using ZALNERO.AUD.AUDUIControls.Components.PaintStrategies;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDUIControls.Components
{
    /// <summary>
    /// Several objects describe the view: speechGraphs, coordinateSystem, mouseBehaviorContext,
    /// mouseBehavior and paintStrategy. The setup methods below replace them as a group, so
    /// changing one alone can leave the rest describing the other view.
    /// </summary>
    public class IdefixSpeechGraph : UserControl
    {
        /// <summary>
        /// Passed as the first Axis argument of the intensity axis whenever that axis is built,
        /// both in setup and in the MinXAxis and MaxXAxis setters.
        /// </summary>
        private const float IntensityAxisStartEndUnitsDefault = 2.5f;
        private const float ScoreAxisStartEndUnitsDefault = 5f;
        /// <summary>
        /// Interval sizes handed to the intensity and score axes. The score value also sets the
        /// sub-label font size (10) in the constructor.
        /// </summary>
        private const float DefaultUnitsPerIntervalIntensity = 5f;
        private const float DefaultUnitsPerIntervalScore = 10f;

        /// <summary>
        /// Ranges every setup method uses. Values set through MinXAxis, MaxXAxis, MinYAxis or
        /// MaxYAxis are lost when ShowDualGraph rebuilds the coordinate system.
        /// </summary>
        private const int DefaultMinIntensityValue = -10;
        private const int DefaultMaxIntensityValue = 120;
        private const int DefaultMinScoreValue = 0;
        private const int DefaultMaxScoreValue = 100;

        /// <summary>
        /// Replaced as a whole, never edited in place, by the axis setters and both setup methods.
        /// The X-axis setters copy UnitWidthRatio across the replacement.
        /// </summary>
        private CoordinateSystem coordinateSystem;

        /// <summary>
        /// Only a placeholder: the constructor calls SetupGraphForSingleView, which assigns a
        /// strategy from PaintStrategyFactory.
        /// </summary>
        private IPaintStrategy paintStrategy = new SpeechGraphPaintStrategy();

        /// <summary>
        /// Shared state read by every paint strategy call. Fonts, data sets, norm curves and
        /// audiometer values all live here.
        /// </summary>
        private readonly RenderContext renderContext;
        private readonly LabelConstructorFactory labelConstructorFactory;

        /// <summary>
        /// Holds one graph in single view and two (right ear, then left ear) in dual view. The same
        /// list instance is handed to mouseBehaviorContext, so both are rebuilt together.
        /// </summary>
        private List<SpeechGraph> speechGraphs;
        private MouseBehavior mouseBehavior;
        private MouseBehaviorContext mouseBehaviorContext;

        private bool showMaxValues = false;

        private bool showMaskingCursor = false;
        private bool showSrtValue = false;

        private int intensity = 0;
        private int maskingIntensity = 0;
        private int score = 0;

        private bool showDualGraph = false;
        private bool showBonninghause = false;

        private ConductionTypes conductionType;
        private EarSide earside = EarSide.Right;

        private bool editMode;

        private string levelMode = "";
        private string colorScheme = "";
        private SubMeasurementTypes subMeasuermentType = SubMeasurementTypes.NotDefined;
        private SpeechMeasurementTypes speechMeasurementType = SpeechMeasurementTypes.NotDefined;

        /// <summary>
        /// Starts at the default intensity maximum (120). It reaches
        /// AudiometerState.MaximumCalibratedValue only when the MaxValue setter runs.
        /// </summary>
        private double maxValue = DefaultMaxIntensityValue;
        private bool showDiscriminationLine = true;
        private bool showSylibalCurveText = true;
        /// <summary>
        /// Toggles the side-by-side layout by rebuilding every view object for the chosen mode.
        /// </summary>
        public bool ShowDualGraph
        {
            get => showDualGraph;
            set
            {
                // Returning on an unchanged value keeps a rebuild from resetting the axes and
                // mouse state for nothing.
                if (showDualGraph == value)
                {
                    return;
                }

                // Sets every point's label coordinates to double.MinValue before the layout
                // changes.
                CleanPoints();

                showDualGraph = value;
                if (showDualGraph)
                {
                    // The setup method also resets the mouse behavior to the non-edit behavior of
                    // the new mode; the editMode field keeps its value.
                    SetupGraphForDualView();
                    SetupPaintStrategyDualView();
                }
                else
                {
                    SetupGraphForSingleView();
                    SetupPaintStrategySingleView();
                }

                Invalidate();
            }
        }

        public bool ShowDiscriminationLine
        {
            get => showDiscriminationLine;
            set
            {
                showDiscriminationLine = value;
                Invalidate();
            }
        }

        public ConductionTypes ConductionType
        {
            get => conductionType;
            set
            {
                conductionType = value;
                // Mirrored into SpeechDataContext, which the paint strategy reads; the field only
                // serves the getter.
                renderContext.SpeechDataContext.ConductionType = conductionType;
                Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds the phone and free-field norm curve pairs with labels from the factory for the
        /// new flag. The four curve getters run first, so the existing point lists are kept and
        /// only the labels change.
        /// </summary>
        public bool UseSylibalCurvePhone
        {
            get => useSylibalCurvePhone;
            set
            {
                useSylibalCurvePhone = value;

                // Labels are taken from the factory whatever ShowSylibalCurveText holds. Setting
                // this after ShowSylibalCurveText = false brings the labels back.
                var singleCurvePostfix = labelConstructorFactory.CreateSingleNormCurveLabelConstructor(useSylibalCurvePhone).Invoke();
                var multiCurvePostfix = labelConstructorFactory.CreateMultiNormCurveLabelConstructor(useSylibalCurvePhone).Invoke();

                renderContext.SpeechDataContext.NormCurvesPhone = new NormCurves(
                    new NormCurve(SingleSylibalCurvePhone, singleCurvePostfix),
                    new NormCurve(MultiSylibalCurvePhone, multiCurvePostfix));

                renderContext.SpeechDataContext.NormCurvesFF = new NormCurves(
                    new NormCurve(SingleSylibalCurveFF, singleCurvePostfix),
                    new NormCurve(MultiSylibalCurveFF, multiCurvePostfix));

                Invalidate();
            }
        }

        private bool useSylibalCurvePhone = false;

        /// <summary>
        /// Each curve setter replaces only its own half of the NormCurves pair and keeps the other
        /// half as it was. The new label comes from the factory, even when ShowSylibalCurveText is
        /// false.
        /// </summary>
        public List<XYPoint> SingleSylibalCurvePhone 
        {
            get => renderContext.SpeechDataContext.NormCurvesPhone.SingleCurve.Curve;
            set => renderContext.SpeechDataContext.NormCurvesPhone = new NormCurves(
                new NormCurve(value, labelConstructorFactory.CreateSingleNormCurveLabelConstructor(useSylibalCurvePhone).Invoke()),
                renderContext.SpeechDataContext.NormCurvesPhone.MultiCurve);
        }
        public List<XYPoint> SingleSylibalCurveFF
        {
            get => renderContext.SpeechDataContext.NormCurvesFF.SingleCurve.Curve;
            set => renderContext.SpeechDataContext.NormCurvesFF = new NormCurves(
                new NormCurve(value, labelConstructorFactory.CreateSingleNormCurveLabelConstructor(useSylibalCurvePhone).Invoke()),
                renderContext.SpeechDataContext.NormCurvesFF.MultiCurve);
        }
        public List<XYPoint> MultiSylibalCurvePhone
        {
            get => renderContext.SpeechDataContext.NormCurvesPhone.MultiCurve.Curve;
            set => renderContext.SpeechDataContext.NormCurvesPhone = new NormCurves(
                renderContext.SpeechDataContext.NormCurvesPhone.SingleCurve, 
                new NormCurve(value, labelConstructorFactory.CreateMultiNormCurveLabelConstructor(useSylibalCurvePhone).Invoke()));
        }
        public List<XYPoint> MultiSylibalCurveFF
        {
            get => renderContext.SpeechDataContext.NormCurvesFF.MultiCurve.Curve;
            set => renderContext.SpeechDataContext.NormCurvesFF = new NormCurves(
                renderContext.SpeechDataContext.NormCurvesFF.SingleCurve,
                new NormCurve(value, labelConstructorFactory.CreateMultiNormCurveLabelConstructor(useSylibalCurvePhone).Invoke()));
        }

        /// <summary>
        /// Starts as a no-op so MouseBehaviorCallbacks can be built before any handler is assigned.
        /// </summary>
        private Action<double, double, EarSide> mouseHoverValue = (d, d1, arg3) => { };

        /// <summary>
        /// MouseBehaviorCallbacks takes all three delegates at once, so each setter builds a new
        /// one from the value it receives and the other two current fields. The fields also feed
        /// the fresh context that a view switch creates.
        /// </summary>
        public Action<double, double, EarSide> MouseHoverValue
        {
            get => mouseHoverValue;
            set
            {
                mouseHoverValue = value;
                mouseBehaviorContext.MouseBehaviorCallbacks = new MouseBehaviorCallbacks(mouseClickedValue, changeEarside, value);
            }
        }
        
        private Action<double, double, bool> mouseClickedValue = (d1, d2, b) => { };

        public Action<double, double, bool> MouseClickedValue
        {
            get => mouseClickedValue;
            set
            {
                mouseClickedValue = value;
                mouseBehaviorContext.MouseBehaviorCallbacks = new MouseBehaviorCallbacks(value, changeEarside, mouseHoverValue);
            } 
        }
        private Action<bool> changeEarside = b => { };

        public Action<bool> ChangeEarside
        {
            get => changeEarside;
            set
            {
                changeEarside = value;
                mouseBehaviorContext.MouseBehaviorCallbacks = new MouseBehaviorCallbacks(mouseClickedValue, value, mouseHoverValue);
            }
        }
        
        /// <summary>
        /// Stored in both places because axis rebuilds reapply the intensity unit label from
        /// levelMode. The new label is also applied at once to the current axis.
        /// </summary>
        public string LevelMode
        {
            get => levelMode;
            set
            {
                levelMode = value;
                renderContext.SpeechDataContext.LevelMode = levelMode;
                coordinateSystem.GetAxis<IntensityValue>().UnitLabel = labelConstructorFactory.CreateIntensityLabelConstructor().Invoke(levelMode);
                Invalidate();
            }
        }

        /// <summary>
        /// Forwarded to AudiometerState for the paint strategy to read.
        /// </summary>
        public int MaskingIntensity
        {
            get => maskingIntensity;
            set
            {
                maskingIntensity = value;
                renderContext.AudiometerState.MaskingIntensity = maskingIntensity;
                Invalidate();
            }
        }

        public bool ShowMaskingCursor
        {
            get => showMaskingCursor;
            set
            {
                showMaskingCursor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Forwarded under the context's SubMeasurementType name; the field keeps its own spelling.
        /// </summary>
        public SubMeasurementTypes SubMeasuermentType
        {
            get => subMeasuermentType;
            set
            {
                subMeasuermentType = value;
                renderContext.SpeechDataContext.SubMeasurementType = subMeasuermentType;
                Invalidate();
            }
        }

        public SpeechMeasurementTypes SpeechMeasurementType
        {
            get => speechMeasurementType;
            set
            {
                speechMeasurementType = value;
                renderContext.SpeechDataContext.MeasurementType = speechMeasurementType;
                Invalidate();
            }
        }

        public bool IsCurrentSession { get; set; }

        public bool ShowMaxValues
        {
            get => showMaxValues;
            set
            {
                showMaxValues = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Forwarded as AudiometerState.MaximumCalibratedValue.
        /// </summary>
        public double MaxValue
        {
            get => maxValue;
            set
            {
                maxValue = value;
                renderContext.AudiometerState.MaximumCalibratedValue = maxValue;
                Invalidate();
            }
        }

        public bool ShowSrtValue
        {
            get => showSrtValue;
            set
            {
                showSrtValue = value;
                Invalidate();
            }
        }

        public int Score
        {
            get => score;
            set
            {
                score = value;
                renderContext.AudiometerState.Score = score;
                Invalidate();
            }
        }

        public int Intensity
        {
            get => intensity;
            set
            {
                intensity = value;
                renderContext.AudiometerState.Intensity = intensity;
                Invalidate();
            }
        }

        public string ColorScheme
        {
            get => colorScheme;
            set
            {
                colorScheme = value;
                renderContext.ColorScheme = colorScheme;
                Invalidate();
            }
        }

        /// <summary>
        /// Swaps the SRT label style on every existing graph through UpdateSrtContext before
        /// repainting.
        /// </summary>
        public bool ShowBonninghause
        {
            get => showBonninghause;
            set
            {
                showBonninghause = value;
                UpdateSrtContext();
                Invalidate();
            }
        }

        /// <summary>
        /// Builds one SrtLabelConstructor and gives each graph a new SrtContext around it. The
        /// setup methods call this after replacing speechGraphs, so new graphs pick up the current
        /// Bonninghause choice.
        /// </summary>
        private void UpdateSrtContext()
        {
            var srtLabelConstructor = new SrtLabelConstructor(showBonninghause
                ? labelConstructorFactory.CreateBonninghauseSrtInfoLabelLabelConstructor()
                : labelConstructorFactory.CreateBasicSrtInfoLabelConstructor());

            speechGraphs.ForEach(sg => { sg.SrtContext = new SrtContext(srtLabelConstructor); });
        }

        /// <summary>
        /// Unlike the other setters this does not invalidate. The single-view SpeechGraph keeps the
        /// ear side it was built with until the view is rebuilt.
        /// </summary>
        public EarSide Earside
        {
            get => earside;
            set
            {
                earside = value;
                renderContext.SpeechDataContext.EarSide = value;
            }
        }

        /// <summary>
        /// Keeps all four curves and only swaps their labels: factory text when true, an empty
        /// string when false.
        /// </summary>
        public bool ShowSylibalCurveText
        {
            get => showSylibalCurveText;
            set
            {
                showSylibalCurveText = value;

                if (showSylibalCurveText)
                {
                    var singleCurvePostfix = labelConstructorFactory.CreateSingleNormCurveLabelConstructor(useSylibalCurvePhone).Invoke();
                    var multiCurvePostfix = labelConstructorFactory.CreateMultiNormCurveLabelConstructor(useSylibalCurvePhone).Invoke();

                    renderContext.SpeechDataContext.NormCurvesPhone = new NormCurves(
                        new NormCurve(SingleSylibalCurvePhone, singleCurvePostfix),
                        new NormCurve(MultiSylibalCurvePhone, multiCurvePostfix));

                    renderContext.SpeechDataContext.NormCurvesFF = new NormCurves(
                        new NormCurve(SingleSylibalCurveFF, singleCurvePostfix),
                        new NormCurve(MultiSylibalCurveFF, multiCurvePostfix));
                }
                else
                {
                    renderContext.SpeechDataContext.NormCurvesPhone = new NormCurves(
                        new NormCurve(SingleSylibalCurvePhone, string.Empty),
                        new NormCurve(MultiSylibalCurvePhone, string.Empty));

                    renderContext.SpeechDataContext.NormCurvesFF = new NormCurves(
                        new NormCurve(SingleSylibalCurveFF, string.Empty),
                        new NormCurve(MultiSylibalCurveFF, string.Empty));
                }

                Invalidate();
            }
        }

        public string Title { get; set; }

        /// <summary>
        /// Fixed by the constructor. It selects the label factory mode and the print or screen
        /// paint strategies.
        /// </summary>
        public bool ForPrint { get; }

        /// <summary>
        /// Picks the mouse behavior for the current layout. Single view uses the same behavior
        /// whether or not edit mode is on.
        /// </summary>
        public bool EditMode
        {
            get => editMode;
            set
            {
                // An unchanged value returns early, so the current behavior is not replaced by a
                // new instance.
                if (editMode == value)
                {
                    return;
                }

                editMode = value;
                
                var mouseBehaviourFactory = new MouseBehaviorFactory();
                if (editMode)
                {
                    this.mouseBehavior = showDualGraph ? mouseBehaviourFactory.CreateDualEditModeBehavior() : mouseBehaviourFactory.CreateSingleBehavior();
                }
                else
                {
                    this.mouseBehavior = showDualGraph ? mouseBehaviourFactory.CreateDualBehavior() : mouseBehaviourFactory.CreateSingleBehavior();
                }
            }
        }

        /// <summary>
        /// Rebuilds the intensity axis with the new minimum, the current maximum and the current
        /// score axis.
        /// </summary>
        public float MinXAxis
        {
            get => this.coordinateSystem.GetAxis<IntensityValue>().Min;
            set
            {
                // Read before the replacement and written back after it, so the 1.0 (single) or
                // 1.5 (dual) ratio survives.
                var unitWidthRatio = this.coordinateSystem.UnitWidthRatio;
                this.coordinateSystem = new CoordinateSystem(
                    new Axis(
                        IntensityAxisStartEndUnitsDefault,
                        value,
                        this.MaxXAxis,
                        DefaultUnitsPerIntervalIntensity, typeof(IntensityValue)),
                    this.coordinateSystem.GetAxis<SpeechScoreValue>());
                // The unit label belongs to the old axis object, so it is reapplied to the new
                // one.
                this.coordinateSystem.GetAxis<IntensityValue>().UnitLabel = labelConstructorFactory.CreateIntensityLabelConstructor().Invoke(levelMode);
                this.coordinateSystem.UnitWidthRatio = unitWidthRatio;
                Invalidate();
            }
        }

        /// <summary>
        /// Mirrors MinXAxis: it keeps the current minimum, the score axis, the label and
        /// UnitWidthRatio while replacing the maximum.
        /// </summary>
        public float MaxXAxis
        {
            get => this.coordinateSystem.GetAxis<IntensityValue>().Max;

            set
            {
                var unitWidthRatio = this.coordinateSystem.UnitWidthRatio;
                this.coordinateSystem = new CoordinateSystem(
                    new Axis(
                        IntensityAxisStartEndUnitsDefault,
                        this.MinXAxis,
                        value,
                        DefaultUnitsPerIntervalIntensity, typeof(IntensityValue)),
                    this.coordinateSystem.GetAxis<SpeechScoreValue>());
                this.coordinateSystem.GetAxis<IntensityValue>().UnitLabel = labelConstructorFactory.CreateIntensityLabelConstructor().Invoke(levelMode);
                this.coordinateSystem.UnitWidthRatio = unitWidthRatio;

                this.Invalidate();
            }
        }

        /// <summary>
        /// Rebuilds only the score axis, keeping the current maximum and the intensity axis
        /// instance.
        /// </summary>
        public float MinYAxis
        {
            get => this.coordinateSystem.GetAxis<SpeechScoreValue>().Min;

            set
            {
                this.coordinateSystem = new CoordinateSystem(
                    this.coordinateSystem.GetAxis<IntensityValue>(),
                    new Axis(
                        ScoreAxisStartEndUnitsDefault,
                        value,
                        this.MaxYAxis,
                        DefaultUnitsPerIntervalScore, typeof(SpeechScoreValue)));

                this.Invalidate();
            }
        }

        /// <summary>
        /// Keeps the current score minimum and the intensity axis while replacing the score
        /// maximum.
        /// </summary>
        public float MaxYAxis
        {
            get => this.coordinateSystem.GetAxis<SpeechScoreValue>().Max;

            set
            {
                this.coordinateSystem = new CoordinateSystem(
                    this.coordinateSystem.GetAxis<IntensityValue>(),
                    new Axis(
                        ScoreAxisStartEndUnitsDefault,
                        this.MinYAxis,
                        value,
                        DefaultUnitsPerIntervalScore, typeof(SpeechScoreValue)));

                this.Invalidate();
            }
        }

        /// <summary>
        /// The order matters. renderContext and labelConstructorFactory must exist before
        /// SetupGraphForSingleView, which uses both. The first graph rectangle is sized from Width
        /// and Height as they are at construction.
        /// </summary>
        public IdefixSpeechGraph(bool forPrint = false)
        {
            this.ForPrint = forPrint;

            // The 14-point main font is later scaled to 70% for DrawOnGUI. The context starts with
            // ear side Right, an empty level mode and an undefined measurement type.
            this.renderContext = new RenderContext()
            {
                Font = new Font("Tahoma", 14, FontStyle.Regular),
                SubLabelFont = new Font("Tahoma", DefaultUnitsPerIntervalScore, FontStyle.Regular),
                SpeechDataContext = new SpeechDataContext()
                {
                    EarSide = this.Earside,
                    LevelMode = this.levelMode,
                    MeasurementType = SpeechMeasurementType
                },
            };

            labelConstructorFactory = new LabelConstructorFactory(ForPrint);

            SetupGraphForSingleView();
            InitializeComponent();
        }

        /// <summary>
        /// Builds the single view: one graph covering the whole control, default axes with
        /// UnitWidthRatio 1.0, a new mouse context, the single mouse behavior and the single paint
        /// strategy.
        /// </summary>
        private void SetupGraphForSingleView()
        {
            // speechGraphs must be replaced before UpdateSrtContext and before the mouse context
            // is built, because both use this list.
            this.speechGraphs = new List<SpeechGraph>
            {
                new SpeechGraph(new RectangleF(0, 0, this.Width, this.Height), this.Earside)
            };
            UpdateSrtContext();

            // Registers the single-view calculator with the render context, which paint strategies
            // read.
            var valueCalculator = SpeechGraphValueCalculators.CreateValueCalculatorSingle();
            renderContext.RegisterInterface(valueCalculator);

            coordinateSystem = new CoordinateSystem(
                new Axis(
                    IntensityAxisStartEndUnitsDefault,
                    DefaultMinIntensityValue,
                    DefaultMaxIntensityValue,
                    DefaultUnitsPerIntervalIntensity, typeof(IntensityValue)),
                new Axis(
                    ScoreAxisStartEndUnitsDefault,
                    DefaultMinScoreValue,
                    DefaultMaxScoreValue,
                    DefaultUnitsPerIntervalScore, typeof(SpeechScoreValue)));

            this.coordinateSystem.GetAxis<IntensityValue>().UnitLabel = labelConstructorFactory.CreateIntensityLabelConstructor().Invoke(levelMode);
            // Single view uses ratio 1.0, dual view uses 1.5.
            this.coordinateSystem.UnitWidthRatio = 1.0f;

            this.mouseBehaviorContext =
                new MouseBehaviorContext(
                    new MouseBehaviorCallbacks(mouseClickedValue, changeEarside, mouseHoverValue),
                    speechGraphs);

            // Always the non-edit single behavior, whatever EditMode holds.
            this.mouseBehavior = new MouseBehaviorFactory().CreateSingleBehavior();

            SetupPaintStrategySingleView();
        }

        /// <summary>
        /// ForPrint chooses the print or screen strategy. The enablers receive this control so they
        /// can read its Show* settings.
        /// </summary>
        private void SetupPaintStrategySingleView()
        {
            if (ForPrint)
            {
                this.paintStrategy = PaintStrategyFactory.CreatePaintStrategySingleForPrint(StrategyEnablers.CreateEnablersSingleForPrint(this));
            }
            else
            {
                this.paintStrategy = PaintStrategyFactory.CreatePaintStrategySingle(StrategyEnablers.CreateEnablersSingle(this));
            }
        }

        /// <summary>
        /// Splits the control in half: the right ear on the left and the left ear on the right. For
        /// example, with Width 800 the rectangles start at X 0 and X 400, each 400 wide.
        /// </summary>
        private void SetupGraphForDualView()
        {
            this.speechGraphs = new List<SpeechGraph>
            {
                new SpeechGraph(new RectangleF(0, 0, this.Width / 2f, this.Height), EarSide.Right, sgCounter: 0),
                new SpeechGraph(new RectangleF(this.Width / 2f, 0, this.Width / 2f, this.Height), EarSide.Left, sgCounter: 1),
            };
            UpdateSrtContext();

            // Replaces the single-view calculator with the dual-view one in the render context.
            var valueCalculator = SpeechGraphValueCalculators.CreateValueCalculatorDual();
            renderContext.RegisterInterface(valueCalculator);

            coordinateSystem = new CoordinateSystem(
                new Axis(
                    IntensityAxisStartEndUnitsDefault,
                    DefaultMinIntensityValue,
                    DefaultMaxIntensityValue,
                    DefaultUnitsPerIntervalIntensity, typeof(IntensityValue)),
                new Axis(
                    ScoreAxisStartEndUnitsDefault,
                    DefaultMinScoreValue,
                    DefaultMaxScoreValue,
                    DefaultUnitsPerIntervalScore, typeof(SpeechScoreValue)));

            this.coordinateSystem.GetAxis<IntensityValue>().UnitLabel = labelConstructorFactory.CreateIntensityLabelConstructor().Invoke(levelMode);
            this.coordinateSystem.UnitWidthRatio = 1.5f;

            this.mouseBehaviorContext =
                new MouseBehaviorContext(
                    new MouseBehaviorCallbacks(mouseClickedValue, changeEarside, mouseHoverValue),
                    speechGraphs);

            // Always the non-edit dual behavior. EditMode only changes it later, when its value
            // flips.
            this.mouseBehavior = new MouseBehaviorFactory().CreateDualBehavior();
            SetupPaintStrategyDualView();
        }

        private void SetupPaintStrategyDualView()
        {
            if (ForPrint)
            {
                this.paintStrategy = PaintStrategyFactory.CreatePaintStrategyDualForPrint(StrategyEnablers.CreateEnablersDualForPrint(this));
            }
            else
            {
                this.paintStrategy = PaintStrategyFactory.CreatePaintStrategyDual(StrategyEnablers.CreateEnablersDual(this));
            }
        }

        /// <summary>
        /// ResizeRedraw is off. Repaints after a resize come from the Invalidate calls in OnResize
        /// and Panel_Resize.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "IdefixSpeechGraph";
            this.SetStyle(ControlStyles.ResizeRedraw, false);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.ContainerControl, true);

            this.Resize += new EventHandler(Panel_Resize);
            this.BackColor = Color.White;

            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Resize event handler, invalidates the window.
        /// </summary>
        private void Panel_Resize(object sender, EventArgs e)
        {
            // Only requests a repaint; the label invalidation happens in OnResize.
            this.Invalidate();
        }

        /// <summary>
        /// OnResize override, marks the label locations for recalculation and invalidates the window.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Flags every graph's SRT labels for new positions before the repaint, so they follow
            // the new size.
            speechGraphs.ForEach(sg => { sg.SrtContext.RecalculateLabelLocations = true; });
            this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The behavior receives the coordinate system so it can turn pixel positions into
            // intensity and score values.
            this.mouseBehavior.MouseDownAction(e, mouseBehaviorContext, coordinateSystem);
        }


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Runs the behavior first, so the cursor and repaint below reflect the state it just
            // updated.
            this.mouseBehavior.MouseMoveAction(e, mouseBehaviorContext, coordinateSystem);

            // Shows a move cursor when the context reports a point ready to move. Repaints happen
            // only during an active move, which keeps plain hovering cheap.
            Cursor = (mouseBehaviorContext.ReadyToMove()) ? Cursors.SizeAll : Cursors.Default;
            if (mouseBehaviorContext.IsMoving)
            {
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // The behavior finishes the drag before base.OnMouseUp raises the MouseUp event to
            // subscribers.
            this.mouseBehavior.MouseUpAction(e, mouseBehaviorContext);

            base.OnMouseUp(e);
        }


        /// <summary>
        /// Use this from other programs to print/draw the graph.
        /// </summary>
        /// <param name="g">The graphics canvas</param>
        /// <param name="rect">A rectangle containing the plotting area.</param>
        public void DrawOnGUI(Graphics g, Rectangle rect)
        {
            // Anti-aliasing is set here because callers supply their own Graphics object.
            g.SmoothingMode = SmoothingMode.AntiAlias;
            PaintScreenOnGUI(g, rect);
        }

        /// <summary>
        /// OnPaint override, this calls the PaintScreen() method to update the view.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Paints the background by hand because AllPaintingInWmPaint and UserPaint route all
            // drawing through this method.
            this.OnPaintBackground(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // The plotting area is always the full control; in dual view each graph limits itself
            // through its own rectangle.
            var plotingArea = new Rectangle(0, 0, this.Width, this.Height);
            PaintScreen(e.Graphics, plotingArea);
        }

        /// <summary>
        /// Does the actual painting on the window or buffer when printing.
        /// </summary>
        private void PaintScreenOnGUI(Graphics g, Rectangle rect)
        {
            // Draws with the font temporarily shrunk to 70%. For example, 14 points become 9.8
            // points.
            var screenFont = renderContext.Font;
            var printFont = new Font(screenFont.FontFamily.ToString(), screenFont.Size * 0.7f);
            renderContext.Font = printFont;

            try
            {
                foreach (var speechGraph in speechGraphs)
                {
                    paintStrategy.Execute(g, speechGraph, rect, this.coordinateSystem, renderContext);
                }
            }
            finally
            {
                // Restores the screen font and disposes the temporary one, even if a strategy
                // throws.
                renderContext.Font = screenFont;
                printFont.Dispose();
            }
        }

        /// <summary>
        /// Runs the same strategy once per graph, in list order, with the same rectangle,
        /// coordinate system and context.
        /// </summary>
        private void PaintScreen(Graphics g, Rectangle rect)
        {
            foreach (var speechGraph in speechGraphs)
            {
                paintStrategy.Execute(g, speechGraph, rect, this.coordinateSystem, renderContext);
            }
        }

        /// <summary>
        /// SpeechData maps each data set to its override color. Every entry in each set gets label
        /// coordinates of (double.MinValue, double.MinValue).
        /// </summary>
        private void CleanPoints()
        {
            foreach (var speechData in renderContext.SpeechDataContext.SpeechData)
            {
                foreach (var point in speechData.Key)
                {
                    point.LabelCoordinates = new XYPoint(double.MinValue, double.MinValue);
                }
            }
        }

        /// <summary>
        /// Together with the Added handler below, this keeps the change subscription in step as
        /// entries leave or join a set after AddSpeechDataSet.
        /// </summary>
        private void SpeechDataSet_SpeechDataRemoved(ISpeechDataSet sender, ISpeechData toneData) => toneData.SpeechDataChanged -= OnSpeechDataChanged;

        private void SpeechDataSet_SpeechDataAdded(ISpeechDataSet sender, ISpeechData toneData) => toneData.SpeechDataChanged += OnSpeechDataChanged;

        /// <summary>
        /// Mandatory method that has to be called when external changes has 
        /// been made to the data.
        /// </summary>
        public void UpdateUI()
        {
            // Needed because changes made to data outside the control do not otherwise trigger a
            // repaint.
            Invalidate();
        }

        /// <summary>
        /// Removes a SpeechDataSet from the graph.
        /// </summary>
        public void RemoveSpeechDataSet(SpeechDataSet speechDataSet)
        {
            // Removes the set only if it is registered, so an unknown set still leads to a repaint
            // and nothing else.
            if (renderContext.SpeechDataContext.SpeechData.ContainsKey(speechDataSet))
            {
                renderContext.SpeechDataContext.SpeechData.Remove(speechDataSet);
            }

            Invalidate();
        }

        /// <summary>
        /// Adds a SpeechDataSet to the graph.
        /// </summary>
        public void AddSpeechDataSet(SpeechDataSet speechDataSet, Color overrideColor)
        {
            // Set-level handlers are attached before the empty check, so entries added later to an
            // empty set still get hooked.
            speechDataSet.SpeechDataAdded += SpeechDataSet_SpeechDataAdded;
            speechDataSet.SpeechDataRemoved += SpeechDataSet_SpeechDataRemoved;
            renderContext.SpeechDataContext.SpeechData.Add(speechDataSet, overrideColor);

            // An empty set is registered but returns before Invalidate, so no repaint is
            // requested.
            if (!speechDataSet.Any())
            {
                return;
            }

            // Hooks every existing entry so that its later changes repaint through
            // OnSpeechDataChanged.
            foreach (var toneData in speechDataSet)
            {
                toneData.SpeechDataChanged += OnSpeechDataChanged;
            }

            Invalidate();
        }

        /// <summary>
        /// Repaints the whole control for any change type; the sender and the point are not used.
        /// </summary>
        private void OnSpeechDataChanged(SpeechData sender, SpeechDataChangeType changeType, ISpeechPoint testData)
        {
            Invalidate();
        }
    }
}
