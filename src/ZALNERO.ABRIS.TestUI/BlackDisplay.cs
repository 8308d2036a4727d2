/*
 * Draws a black instrument-style panel showing a stimulus and level banner, left and right
 * transducer labels and images, a head picture with up to four coloured electrode dots, and three
 * impedance boxes along the bottom. Callers push data in through the public Update and Set
 * methods, which store it in fields and then either invalidate or rerun the resize handler to
 * recompute layout. The resize handler positions the images and calls CalcRectangles, which
 * rebuilds the outline paths and the text and box rectangles. OnPaint then draws fixed layers from
 * those cached shapes. The resize handler does nothing until UpdateGeneralSettings has supplied
 * the head image, so electrodes and images appear only after that call.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using ZALNERO.Common.UI;
using ZALNERO.ABRIS.ABRISTestData;
using ZALNERO.ABRIS.ABRISCommon;
using ZALNERO.ABRIS.ABRISLogic;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.SuiteCommon.SuiteResources.Properties;

namespace ZALNERO.ABRIS.TestUI
{

    /// <summary>
    /// Designer that keeps the control's height fixed at design time, so only its width can be
    /// dragged.
    /// </summary>
    public class HorizontalSizeDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                // Clearing only the top and bottom flags keeps whatever else the base designer
                // allows, such as moving and left or right sizing.
                return base.SelectionRules & ~(SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
            }
        }
    }

    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [Designer(typeof(HorizontalSizeDesigner))]
    public class BlackDisplay : System.Windows.Forms.ContainerControl
    {


        #region Variable Defenitions


        private string transducerRightStr = "-";
        private string transducerLeftStr = "-";

        private string bannerHeader = "";
        /// <summary>
        /// Drawn after the banner only when the stimulus type is click or tone.
        /// </summary>
        private string trademark = "®";

        private Font levelFont = Fonts.Header3;
        private Font transducerFont = Fonts.Header5;
        private Font trademarkFont = Fonts.Normal;
        /// <summary>
        /// Shared by all instances and sized in pixels, so the impedance text keeps the same pixel
        /// height at any DPI.
        /// </summary>
        private static Font impFont = new Font("Tahoma", 9, FontStyle.Regular, GraphicsUnit.Pixel);


        private Image imageHead;
        private Image imageLeft;
        private Image imageRight;

        /// <summary>
        /// Set by BlackDisplay_Resize; OnPaint draws the images here and offsets electrode dots
        /// from the head location.
        /// </summary>
        private Point imageHeadLocation;
        private Point imageLeftLocation;
        private Point imageRightLocation;

        /// <summary>
        /// Provides electrode coordinates in head-image pixels; while it is null PaintElectrodes
        /// draws nothing, not even the images.
        /// </summary>
        private MainPictureData pictureData;

        private Rectangle transdRightStrRect;
        private Rectangle transdLeftStrRect;
        private Rectangle stimulusAndLevelRect;
        private Rectangle trademarkRect;
        /// <summary>
        /// Client area minus marginBottom; the outline path, highlight and gradient outline are all
        /// built from it.
        /// </summary>
        private Rectangle thisRect;
        /// <summary>
        /// Impedance boxes and texts exist only for the first three electrodes; the fourth
        /// electrode has no box.
        /// </summary>
        private Rectangle impValueRect1, impValueRect2, impValueRect3;
        private string impVal1, impVal2, impVal3;

        private StimuliType stimuliType = StimuliType.StimuliTypeNone;
        /// <summary>
        /// Index order is vertex, ground, left or mastoid, right, matching the order
        /// PaintElectrodes draws the dots.
        /// </summary>
        private ElectrodeStatus[] electrodeStatus = new ElectrodeStatus[4]{ ElectrodeStatus.StatusIdle, 
                                                                            ElectrodeStatus.StatusIdle, 
                                                                            ElectrodeStatus.StatusIdle,
                                                                            ElectrodeStatus.StatusIdle};
        /// <summary>
        /// Raw impedance values; GetElectrodeImpStr scales them by 0.001 for display.
        /// </summary>
        private int[] impValues = new int[4] { 0, 0, 0, 0 };
        /// <summary>
        /// DrawDot paints a dot only while its flag is true; the flags start false and are set by
        /// SetElectrodeStatus when that electrode's status changes, so no dots appear before the
        /// first status change.
        /// </summary>
        private bool[] redrawElectrodes = new bool[4] { false, false, false, false };

        /// <summary>
        /// Replaced with a freshly built path on every CalcRectangles call.
        /// </summary>
        private GraphicsPath displayPath = new GraphicsPath();
        /// <summary>
        /// Closed band between the divider curve at deviderOffset and the curved bottom edge,
        /// rebuilt in CalcRectangles.
        /// </summary>
        private GraphicsPath arcPath = new GraphicsPath();

        /// <summary>
        /// Shared instance; OnPaint writes the current horizontal scale factor to it whenever the
        /// DPI changes.
        /// </summary>
        private TestManager tm = TestManager.Instance();
        private float dpiX, dpiY;
        /// <summary>
        /// Both factors are 96 divided by the device DPI, so at 120 DPI they become 0.8 and images
        /// and dot positions are drawn at 80 percent.
        /// </summary>
        private double xFactor = 1;
        private double yFactor = 1;
        private const int elecDotSize = 7;
        private const int elecCrossSize = 11;
        private const string defaultTransdRight = "-";
        private const string defaultTransdLeft = "-";
        private const int cornerRadius = 5;
        /// <summary>
        /// Height by which the bottom corners sit above the lowest point of the bottom curve, used
        /// by the outline, highlight and band paths.
        /// </summary>
        private const int curveOffset = 7;
        private string levelUnit = Resources.dBnHL;
        private const int levelWidth = 85;
        /// <summary>
        /// Y position of the divider curve that forms the top of arcPath.
        /// </summary>
        private const int deviderOffset = 50;
        /// <summary>
        /// Must parse as a Size for the DefaultValue attribute on Size.
        /// </summary>
        private const string defaultSize = "420, 85";
        private const int reflexHeight = 33;
        /// <summary>
        /// Used three ways: cut from the bottom of thisRect, as the head image's top Y, and as the
        /// distance of the impedance boxes from the bottom edge.
        /// </summary>
        private const int marginBottom = 20;
        private const int marginTopRight = 7;

        /// <summary>
        /// Gates both the computing of the impedance rectangles in CalcRectangles and their
        /// painting in OnPaint.
        /// </summary>
        private bool drawImpValues = true;

        #endregion

        #region Properties Implementation

        [Browsable(true)]
        [Description("Gets or sets the left transducer.")]
        [Category("Data")]
        public string LeftTransducer
        {
            get { return transducerLeftStr; }
            // Setting the label only invalidates; the label rectangles are not recomputed here.
            set
            {
                transducerLeftStr = value;
                Invalidate();
            }
        }

        [Browsable(true)]
        [Description("Gets or sets the right transducer.")]
        [Category("Data")]
        public string RightTransducer
        {
            get { return transducerRightStr; }
            set
            {
                transducerRightStr = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Hides the base Size only to attach a designer default of 420 by 85, so that size is not
        /// written out by the designer.
        /// </summary>
        [Browsable(true)]
        [Category("Layout")]
        [DefaultValue(typeof(Size), defaultSize)]
        [Description("The size of the control")]
        new public Size Size
        {
            get { return base.Size; }
            set { base.Size = value; }
        }

        /// <summary>
        /// Text and labels are drawn in ForeColor, so the white default keeps them visible on the
        /// black panel.
        /// </summary>
        [DefaultValue(typeof(Color), "White")]
        new public Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        #endregion

        #region Constructor

        public BlackDisplay()
        {
            // User painting with double buffering plus a repaint on every resize keeps the custom
            // drawing flicker-free and current with the size.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Turns off container behaviour even though the class derives from ContainerControl.
            SetStyle(ControlStyles.ContainerControl, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
            Resize += BlackDisplay_Resize;
            // thisRect is still empty here, so this first pass builds degenerate paths; real
            // layout happens on later resizes or the first paint at a new DPI.
            CalcRectangles();
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// Stores the values only; the displayed strings are rebuilt from impValues in
        /// SetElectrodeStatus, so new numbers appear in the boxes after the next status update.
        /// </summary>
        public void SetElectrodeValue(int v1, int v2, int v3, int v4)
        {
            drawImpValues = true;
            impValues[0] = v1;
            impValues[1] = v2;
            impValues[2] = v3;
            impValues[3] = v4;
            Invalidate();
        }

        /// <summary>
        /// Each electrode's status is stored and flagged for redraw only when it differs from the
        /// current one. Impedance boxes are turned back on at every call, then hidden if the fourth
        /// electrode changes to anything but idle. For example, changing the fourth from idle to
        /// another status hides the boxes, but a later call with that same status leaves it
        /// unchanged, so the boxes show again.
        /// </summary>
        public void SetElectrodeStatus(ElectrodeStatus s1, ElectrodeStatus s2,
                                    ElectrodeStatus s3, ElectrodeStatus s4)
        {
            drawImpValues = true;

            if (electrodeStatus[0] != s1)
            {
                electrodeStatus[0] = s1;
                redrawElectrodes[0] = true;
            }
            if (electrodeStatus[1] != s2)
            {
                electrodeStatus[1] = s2;
                redrawElectrodes[1] = true;
            }
            if (electrodeStatus[2] != s3)
            {
                electrodeStatus[2] = s3;
                redrawElectrodes[2] = true;
            }
            if (electrodeStatus[3] != s4)
            {
                if (s4 != ElectrodeStatus.StatusIdle)
                    drawImpValues = false;

                electrodeStatus[3] = s4;
                redrawElectrodes[3] = true;
            }

            // An electrode whose new status is StatusNULL keeps its previous impedance string.
            if (s1 != ElectrodeStatus.StatusNULL)
                impVal1 = GetElectrodeImpStr(impValues[0]);
            if (s2 != ElectrodeStatus.StatusNULL)
                impVal2 = GetElectrodeImpStr(impValues[1]);
            if (s3 != ElectrodeStatus.StatusNULL)
                impVal3 = GetElectrodeImpStr(impValues[2]);

            Invalidate();
        }

        /// <summary>
        /// Scales by 0.001 and rounds to a whole number before the unit resource is added, so 4700
        /// gives "5" and 1200 gives "1".
        /// </summary>
        private string GetElectrodeImpStr(int imp)
        {
			// Both 0 and 32700 show a dash in place of a number.
			if (imp == 0 || imp == 32700)
				return "- " + Resources.String_KOhm;

            return string.Format(CultureInfo.InvariantCulture, "{0:0}", 0.001 * imp) + " " + Resources.String_KOhm;
        }

        /// <summary>
        /// Builds the banner from the intensities, unit and stimulus name. If Intensity1 is 80 and
        /// Intensity2 is 70 the banner starts "80/70", while equal values give just "80". A null
        /// argument leaves everything unchanged.
        /// </summary>
        public void UpdateSettings(IAbrisProtocolSettings ps)
        {
            if (ps == null)
                return;

            stimuliType = ps.Stimulitype;
            string intStr = ps.Intensity1.ToString(CultureInfo.InvariantCulture);

            if (ps.Intensity1 != ps.Intensity2)
                intStr += "/" + ps.Intensity2;

            bannerHeader = intStr + " " + levelUnit + " " + ABRISConstants.GetStimuliTypeString(ps.Stimulitype);

            // Reruns layout because the banner width changed; this has no effect until a head
            // image has been set.
            BlackDisplay_Resize(null, null);
        }

        /// <summary>
        /// Sets both labels from the transducer types, swaps in the empty image for any side whose
        /// type is NotSet, then relayouts.
        /// </summary>
        public void UpdateTransducer(TransducerObject leftObj, TransducerObject rightObj)
        {
            LeftTransducer = ABRISConstants.GetTransducerTypeStr(leftObj.transducer, false);
            RightTransducer = ABRISConstants.GetTransducerTypeStr(rightObj.transducer, false);

            UpdateImage(ref leftObj);
            UpdateImage(ref rightObj);

            imageLeft = leftObj.transducerImage;
            imageRight = rightObj.transducerImage;

            BlackDisplay_Resize(null, null);
        }

        /// <summary>
        /// A side whose transducer is NotSet borrows the other side's type when that side is not
        /// contra and is one of the two listed types, fetching the object for the opposite ear so
        /// the matching image is used; otherwise the side gets an empty label and image. It also
        /// loads the head picture and electrode positions, which enables layout and electrode
        /// drawing.
        /// </summary>
        public void UpdateGeneralSettings(GeneralSettings gs)
        {
            if (gs.LeftTransducer.transducer == TransducerType.NotSet)
            {
                if (!gs.RightTransducer.isContra && 
                    (gs.RightTransducer.transducer == TransducerType.TDH49 ||
                     gs.RightTransducer.transducer == TransducerType.TDH50))
                {
                    TransducerObject to = gs.GetTransducerObj(gs.RightTransducer.transducer, EarSide.LeftEar);
                    LeftTransducer = ABRISConstants.GetTransducerTypeStr(to.transducer, false);
                    imageLeft = to.transducerImage;
                }
                else
                {
                    LeftTransducer = "";
                    imageLeft = Resources.Empty;
                }                    
            }
            else
            {
                LeftTransducer = ABRISConstants.GetTransducerTypeStr(gs.LeftTransducer.transducer, false);
                imageLeft = gs.LeftTransducer.transducerImage;
            }

            if (gs.RightTransducer.transducer == TransducerType.NotSet)
            {
                if (!gs.LeftTransducer.isContra &&
                    (gs.LeftTransducer.transducer == TransducerType.TDH49 ||
                     gs.LeftTransducer.transducer == TransducerType.TDH50))
                {
                    TransducerObject to = gs.GetTransducerObj(gs.LeftTransducer.transducer, EarSide.RightEar);
                    RightTransducer = ABRISConstants.GetTransducerTypeStr(to.transducer, false);
                    imageRight = to.transducerImage;
                }
                else
                {
                    RightTransducer = "";
                    imageRight = Resources.Empty;
                }
             }
            else
            {
                RightTransducer = ABRISConstants.GetTransducerTypeStr(gs.RightTransducer.transducer, false);
                imageRight = gs.RightTransducer.transducerImage;
            }

            // Once imageHead is non-null, BlackDisplay_Resize stops returning early.
            imageHead = SettingHolder.Instance().GetMainPictureData().Image;
            pictureData = SettingHolder.Instance().GetMainPictureData();

            BlackDisplay_Resize(null, null);
        }

        private void UpdateImage(ref TransducerObject obj)
        {
            if (obj.transducer == TransducerType.NotSet)
                obj.transducerImage = Resources.Empty;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Colours are set before resources are applied, so values stored in the resources take
        /// precedence.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (BlackDisplay));

            SuspendLayout();

            BackColor = Color.White;
            ForeColor = Color.White;
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }
        #endregion

        #region Base Class Function Overrides

        /// <summary>
        /// Centres the head image horizontally at Y = marginBottom and places the side images 10
        /// pixels beyond each side and 5 lower. With width 420 and a head 100 wide, the head sits
        /// at X 160, the left-ear image at X 270, and the right-ear image ends 10 pixels before X
        /// 160.
        /// </summary>
        private void BlackDisplay_Resize(object sender, EventArgs e)
        {
            if (imageHead == null)
                return;

            thisRect = new System.Drawing.Rectangle(ClientRectangle.Location, ClientRectangle.Size);
            // Leaves the bottom strip free for the impedance boxes, which CalcRectangles places at
            // Height minus marginBottom.
            thisRect.Height -= marginBottom;

            CalcRectangles();

            int y = marginBottom;
            int x = this.Width / 2 - imageHead.Width / 2;
            imageHeadLocation = new Point(x, y);

            x = imageHeadLocation.X - imageRight.Width - 10;
            imageRightLocation = new Point(x, y + 5);

            x = imageHeadLocation.X + imageHead.Width + 10;
            imageLeftLocation = new Point(x, y + 5);
        }

        /// <summary>
        /// Refreshes thisRect when the width changed, and on the first paint or a DPI change
        /// recomputes the scale factors and rebuilds all rectangles, since dpiX starts at 0.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (ClientRectangle.Width != thisRect.Width)
            {
                thisRect = new System.Drawing.Rectangle(ClientRectangle.Location, ClientRectangle.Size);
                thisRect.Height -= marginBottom;
            }

            if (e.Graphics.DpiX != dpiX)
            {
                dpiX = e.Graphics.DpiX;
                dpiY = e.Graphics.DpiY;
                xFactor = 96d / dpiX;
                yFactor = 96d / dpiY;
                tm.DisplayXFactor = xFactor;
                CalcRectangles();
            }

            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Called directly because OnPaintBackground is overridden to do nothing; it fills
            // BackColor inside the double-buffered paint.
            base.OnPaintBackground(e);

            // Order matters: the highlight is drawn over the banner, and the impedance boxes are
            // drawn last, over everything else.
            PaintBackground(e.Graphics);
            PaintText(e.Graphics);
            PaintReflex(e.Graphics);
            PaintResponse(e.Graphics);
            PaintElectrodes(e.Graphics);

			if (drawImpValues)
				PaintImpValues(e.Graphics);

            e.Graphics.Flush();
        }


        /// <summary>
        /// Empty so the background is not erased in a separate pass; OnPaint paints it itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) { }

        #endregion

        #region Paint functions

        /// <summary>
        /// Fills the outline black, strokes it 2 pixels wide with white fading left to right from
        /// alpha 100 to 30, then adds the inner glow.
        /// </summary>
        private void PaintBackground(Graphics g)
        {
            using (Brush brush = new SolidBrush(Color.Black))
            {
                g.FillPath(brush, displayPath);
            }

            using (Brush brush2 = new LinearGradientBrush(thisRect, Color.FromArgb(100, Color.White),
                                                            Color.FromArgb(30, Color.White), LinearGradientMode.Horizontal))
            {
                using (Pen pen = new Pen(brush2, 2))
                {
                    g.DrawPath(pen, displayPath);
                }
            }
            PaintInnerGlow(g);
        }

        /// <summary>
        /// For a path gradient, position 0 is the path boundary and 1 the centre, so a faint white
        /// edge fades to black 15 percent of the way in.
        /// </summary>
        private void PaintInnerGlow(Graphics g)
        {
            PathGradientBrush pgb = new PathGradientBrush(displayPath);
            pgb.WrapMode = WrapMode.Tile;
            ColorBlend cb = new ColorBlend(3);
            cb.Colors = new Color[] { Color.FromArgb(40, Color.White), Color.Black, Color.Black };
            cb.Positions = new float[] { 0f, 0.15f, 1f };
            pgb.InterpolationColors = cb;
            g.FillPath(pgb, displayPath);
            pgb.Dispose();
        }

        /// <summary>
        /// Rounded rectangle whose bottom corners sit curveOffset above a curved bottom edge. With
        /// thisRect height 65, bottom is 64, the lower corner arcs end at Y 57, and the curve
        /// through the horizontal centre reaches Y 63. Right and bottom come from Width and Height,
        /// which assumes the rectangle starts at the origin, as the client rectangle does.
        /// </summary>
        private GraphicsPath GetDisplayPath(Rectangle rect)
        {
            int diameter = 10;
            int left = rect.X;
            int right = rect.Width - 1;
            int top = rect.Y;
            int bottom = rect.Height - 1;

            GraphicsPath path = new GraphicsPath();

            path.AddArc(left, top, diameter, diameter, 180, 90);
            path.AddArc(right - diameter, top, diameter, diameter, -90, 90);
            path.AddArc(right - diameter, bottom - curveOffset - diameter, diameter, diameter, 0, 90);
            path.AddCurve(new Point[]{new Point(right - cornerRadius,bottom - curveOffset), 
                                      new Point(left + this.Width/2,bottom - 1), 
                                      new Point(left + cornerRadius, bottom - curveOffset)});
            path.AddArc(left, bottom - curveOffset - diameter, diameter, diameter, 90, 90);
            path.CloseFigure();

            return path;
        }

        /// <summary>
        /// Any exception during layout is caught and discarded, leaving fields as far as they had
        /// been updated.
        /// </summary>
        private void CalcRectangles()
        {
            try
            {
                displayPath.Reset();
                displayPath = GetDisplayPath(thisRect);
                int bossHeight = thisRect.Height;

                float bannerLenght;
                // A temporary Graphics is needed only to measure the banner; it is disposed right
                // after.
                using (Graphics graphics = CreateGraphics())
                {
                    bannerLenght = graphics.MeasureString(bannerHeader, levelFont).Width + 20f;
                }

                // Centres the banner and shifts it 10 pixels right. A measured width of 150
                // becomes 170, so on a 420-wide control it starts at X 135 and the trademark at X
                // 282.
                int x = (int)(1.0 * this.Width / 2 - bannerLenght / 2) + 10;
                stimulusAndLevelRect = new Rectangle(x, marginTopRight, (int)bannerLenght, levelFont.Height);
                trademarkRect = new Rectangle(x + (int)bannerLenght - 23, marginTopRight, 15, trademarkFont.Height);

                // The right transducer label goes on the left side and the left label on the
                // right, matching where BlackDisplay_Resize puts the right and left images.
                x = (int)(xFactor * 10);
                int y = (int)(yFactor * 80);
                transdRightStrRect = new Rectangle(x, y, levelWidth, transducerFont.Height);

                x = this.Width - levelWidth - (int)(xFactor * 10);
                transdLeftStrRect = new Rectangle(x, y, levelWidth, (int)transducerFont.Height);

                arcPath.Reset();
                // The top curve runs at Y 51 at the edges and dips to 58 in the middle; the bottom
                // curve runs bossHeight minus 9 at the sides down to bossHeight minus 3 in the
                // middle.
                arcPath.AddCurve(new Point[]{new Point(0, deviderOffset + 1), new Point(this.Width / 2, deviderOffset + 8), new Point(this.Width - 1, deviderOffset + 1)});
                arcPath.AddCurve(new Point[]{new Point(this.Width, bossHeight - curveOffset - 2), new Point(this.Width / 2, bossHeight - 3), new Point(0, bossHeight - curveOffset - 2)});
                arcPath.CloseFigure();


                // Three 60-wide boxes with 3-pixel gaps span 186 pixels centred on the control, so
                // at width 420 they start at X 117, 180 and 243.
                if (drawImpValues)
                {
                    int vWidth = 60;
                    int vHeight = 16;
                    int vOffset = 3;
                    x = (int)(1.0 * this.Width / 2 - vWidth * 1.5 - vOffset);
                    y = Height - marginBottom;
                    impValueRect1 = new Rectangle(x, y, vWidth, vHeight);
                    impValueRect2 = new Rectangle(x + vWidth + vOffset, y, vWidth, vHeight);
                    impValueRect3 = new Rectangle(x + vWidth + vWidth + vOffset + vOffset, y, vWidth, vHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The right label is left-aligned at the left edge and the left label right-aligned at the
        /// right edge.
        /// </summary>
        private void PaintText(Graphics g)
        {
            Shapes.DrawText(g, stimulusAndLevelRect, bannerHeader, levelFont, HorizontalAlignment.Left, ForeColor, Enabled, true);
            Shapes.DrawText(g, transdLeftStrRect, transducerLeftStr, transducerFont, HorizontalAlignment.Right, ForeColor, Enabled, true);
            Shapes.DrawText(g, transdRightStrRect, transducerRightStr, transducerFont, HorizontalAlignment.Left, ForeColor, Enabled, true);
            if (stimuliType == StimuliType.StimuliTypeClick || stimuliType == StimuliType.StimuliTypeTone)
                Shapes.DrawText(g, trademarkRect, trademark, trademarkFont, HorizontalAlignment.Left, ForeColor, Enabled, true);

        }

        /// <summary>
        /// When the first electrode's status is not unstable, good or connected, all three boxes
        /// are drawn grey. Otherwise the first box is white with a black rim and black text, the
        /// second red and the third blue. The second and third texts stay white in both cases.
        /// </summary>
        private void PaintImpValues(Graphics g)
        {
            bool drawWarning = true;
            if (electrodeStatus[0] == ElectrodeStatus.StatusResistanceUnstable ||
                electrodeStatus[0] == ElectrodeStatus.StatusGood ||
                electrodeStatus[0] == ElectrodeStatus.StatusConnected)
                drawWarning = false;


            if (drawWarning)
            {
                Shapes.DrawRectangle(g, impValueRect1, Corners.All, 2, GetColor(ElectrodeStatus.StatusNULL));
                Shapes.DrawRectangle(g, impValueRect2, Corners.All, 2, GetColor(ElectrodeStatus.StatusNULL));
                Shapes.DrawRectangle(g, impValueRect3, Corners.All, 2, GetColor(ElectrodeStatus.StatusNULL));
                Shapes.DrawText(g, impValueRect1, impVal1, impFont, HorizontalAlignment.Center, Color.White, Enabled, true);
            }
            else
            {
                Shapes.DrawRectangle(g, impValueRect1, Corners.All, 2, Color.Black);
                // Drawing black first and then a white box inset by one pixel leaves a thin black
                // border.
                Rectangle innerRect = new Rectangle(impValueRect1.Location, impValueRect1.Size);
                innerRect.Inflate(-1, -1);
                Shapes.DrawRectangle(g, innerRect, Corners.All, 2, Color.White);
                Shapes.DrawRectangle(g, impValueRect2, Corners.All, 2, Colors.Red);
                Shapes.DrawRectangle(g, impValueRect3, Corners.All, 2, Colors.Blue);
                Shapes.DrawText(g, impValueRect1, impVal1, impFont, HorizontalAlignment.Center, Color.Black, Enabled, true);
            }

            Shapes.DrawText(g, impValueRect2, impVal2, impFont, HorizontalAlignment.Center, Color.White, Enabled, true);
            Shapes.DrawText(g, impValueRect3, impVal3, impFont, HorizontalAlignment.Center, Color.White, Enabled, true);
        }

        /// <summary>
        /// Draws the three images scaled by the DPI factors, then one dot per electrode whose
        /// picture coordinates are both positive. Each dot is centred on the head location plus the
        /// scaled coordinate: vertex (50, 10) at factor 1 with a 7-pixel dot lands at head X + 47,
        /// head Y + 7.
        /// </summary>
        private void PaintElectrodes(Graphics g)
        {
            if (pictureData == null)
                return;

            g.DrawImage(imageHead, imageHeadLocation.X, imageHeadLocation.Y, (int)(xFactor * imageHead.Width), (int)(yFactor * imageHead.Height));
            g.DrawImage(imageLeft, imageLeftLocation.X, imageLeftLocation.Y, (int)(xFactor * imageLeft.Width), (int)(yFactor * imageLeft.Height));
            g.DrawImage(imageRight, imageRightLocation.X, imageRightLocation.Y, (int)(xFactor * imageRight.Width), (int)(yFactor * imageRight.Height));



            // The vertex dot takes its size from electrode 0; each later block recomputes the size
            // for its own electrode.
            int dotSize = GetDotSize(electrodeStatus[0]);
            int dotOffset = dotSize / 2;

            // Vertex
            if (pictureData.VertexPos.X > 0)
            {
                if (pictureData.VertexPos.Y > 0)
                {
                    int x = imageHeadLocation.X + (int)(xFactor * pictureData.VertexPos.X) - dotOffset;
                    int y = imageHeadLocation.Y + (int)(yFactor * pictureData.VertexPos.Y) - dotOffset;
                    Point pos = new Point(x, y);
                    DrawDot(g, pos, new Rectangle(pos, new Size(dotSize, dotSize)), electrodeStatus[0], impValues[0], ref redrawElectrodes[0]);
                }
            }


            // Ground
            if (pictureData.GroundPos.X > 0)
            {
                if (pictureData.GroundPos.Y > 0)
                {
                    dotSize = GetDotSize(electrodeStatus[1]);
                    dotOffset = dotSize / 2;
                    int x = imageHeadLocation.X + (int)(xFactor * pictureData.GroundPos.X) - dotOffset;
                    int y = imageHeadLocation.Y + (int)(yFactor * pictureData.GroundPos.Y) - dotOffset;
                    Point pos = new Point(x, y);
                    DrawDot(g, pos, new Rectangle(pos, new Size(dotSize, dotSize)), electrodeStatus[1], impValues[1], ref redrawElectrodes[1]);
                }
            }

            // Left
            if (pictureData.LeftOrMastoidPos.X > 0)
            {
                if (pictureData.LeftOrMastoidPos.Y > 0)
                {
                    dotSize = GetDotSize(electrodeStatus[2]);
                    dotOffset = dotSize / 2;
                    int x = imageHeadLocation.X + (int)(xFactor * pictureData.LeftOrMastoidPos.X) - dotOffset;
                    int y = imageHeadLocation.Y + (int)(yFactor * pictureData.LeftOrMastoidPos.Y) - dotOffset;
                    Point pos = new Point(x, y);
                    DrawDot(g, pos, new Rectangle(pos, new Size(dotSize, dotSize)), electrodeStatus[2], impValues[2], ref redrawElectrodes[2]);
                }
            }

            // Right
            if(pictureData.RightPos.X > 0)
            {
                if (pictureData.RightPos.Y > 0)
                {
                    dotSize = GetDotSize(electrodeStatus[3]);
                    dotOffset = dotSize / 2;
                    int x = imageHeadLocation.X + (int)(xFactor * pictureData.RightPos.X) - dotOffset;
                    int y = imageHeadLocation.Y + (int)(yFactor * pictureData.RightPos.Y) - dotOffset;
                    Point pos = new Point(x, y);
                    DrawDot(g, pos, new Rectangle(pos, new Size(dotSize, dotSize)), electrodeStatus[3], impValues[3], ref redrawElectrodes[3]);
                }
            }
        }

        /// <summary>
        /// Returns the same size for every status.
        /// </summary>
        private int GetDotSize(ElectrodeStatus stat)
        {
            return elecDotSize;
        }

        /// <summary>
        /// Unstable and connected both give yellow, good gives green, and every other status,
        /// including the StatusNULL used for warning boxes, gives grey.
        /// </summary>
        private Color GetColor(ElectrodeStatus status)
        {
            if (status == ElectrodeStatus.StatusResistanceUnstable)
                return Color.FromArgb(255, 255, 0);

            if (status == ElectrodeStatus.StatusConnected)
                return Color.FromArgb(255, 255, 0);

            if (status == ElectrodeStatus.StatusGood)
                return Color.FromArgb(0, 255, 0);

            return Color.FromArgb(128,128,128);
        }

        /// <summary>
        /// Draws only when both coordinates are non-zero and the redraw flag is set. An electrode
        /// with stimulus on becomes a light yellow cross; any other status gets a dot filled with
        /// the GetColor colour.
        /// </summary>
        private void DrawDot(Graphics g, Point pos, Rectangle rect, ElectrodeStatus stat, int value, ref bool redraw)
        {
            if (pos.X != 0 && pos.Y != 0 && redraw)
            {
                if (stat == ElectrodeStatus.StatusStimuliOn)
                {
                    Shapes.DrawX(g, rect, Colors.LightYellow);
                }
                else
                {
                    Pen pen = new Pen(GetColor(stat));
                    g.FillEllipse(pen.Brush, rect);
                }
                redraw = true;
            }
        }

        /// <summary>
        /// Overlays a translucent white highlight on the top 33 pixels, with rounded top corners
        /// and a bottom edge that curves down toward the centre, for a glassy top.
        /// </summary>
        private void PaintReflex(Graphics g)
        {
            int diameter = 10;
            Rectangle rect = thisRect;
            rect.Height = reflexHeight;
            rect.Width -= 1;
            // Moved down one pixel and made one narrower so it sits inside the 2-pixel outline.
            rect.Offset(0, 1);


            GraphicsPath path = new GraphicsPath();

            path.AddArc(rect.X, rect.Y, diameter, diameter, 180, 90);
            path.AddArc(rect.Width - diameter, rect.Y, diameter, diameter, -90, 90);
            path.AddCurve(new Point[]{new Point(rect.Width, rect.Height - curveOffset),
                                      new Point(rect.X + this.Width / 2, rect.Height - 1),
                                      new Point(rect.X, rect.Height - curveOffset)});
            path.CloseFigure();

            using (Brush brush = new SolidBrush(Color.FromArgb(80, Color.White)))
            {
                g.FillPath(brush, path);
            }
        }

        private void PaintResponse(Graphics g)
        {
            using (PathGradientBrush pgb = new PathGradientBrush(arcPath))
            {
                var cb = new ColorBlend(3);
                cb.Positions = new float[] { 0f, 0.4f, 1f };
                pgb.WrapMode = WrapMode.Clamp; 
            }
        }


        #endregion
    }
}
