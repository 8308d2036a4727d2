/*
 * Draws a two-page German hearing-aid prescription form, labelled "Muster 15", onto PdfSharp
 * pages, and can lay patient data and measurement charts over it. The constructor fixes the colour
 * palette once. Each print method then computes pdfScale from the page width and opens a fresh
 * XGraphics in Xg, and every small drawing helper reads those two fields, so the helpers only work
 * after a print method has set them. PrintPDFPage1 draws the blank form first, then DrawData
 * writes the values held in the internally settable properties and the stored impedance session,
 * and last the hearing and speech sessions paint their own curves on top. PrintPDFPage2 draws a
 * fixed second page without any data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Linq;

namespace ZALNERO.SuiteCommon.SuiteUi
{
    public class Form15PDFCreater
    {
        private SolidBrush brushBigFont;
        private SolidBrush brushBlack;
        private SolidBrush brushRed;
        private SolidBrush brushRedLight;
        private SolidBrush brushWhite;
        private Color elementeColorRed;
        private SolidBrush innerbrush;
        private Pen penRectangleRed;
        /// <summary>
        /// Brush for the large "R" and "L" letters in the ear-finding header: white in colour mode
        /// and the light tone 253,221,208 in monochrome mode.
        /// </summary>
        private XSolidBrush XbrushBigFont;
        private XSolidBrush XbrushBlack;
        /// <summary>
        /// Brush for every printed label and heading of the blank form. It holds 236,30,37 in
        /// colour mode and dark grey 51,51,51 in monochrome mode; DrawData replaces it with black
        /// for the entered values.
        /// </summary>
        private XSolidBrush XbrushRed;
        /// <summary>
        /// Light tone used for the large "R" and "L" letters drawn behind the audiogram and
        /// speech-chart grids; it is the same in both colour modes.
        /// </summary>
        private XSolidBrush XbrushRedLight;
        private XSolidBrush XbrushWhite;
        /// <summary>
        /// Colour of REDPen in both print methods; it becomes black in monochrome mode.
        /// </summary>
        private XColor XelementeColorRed;
        /// <summary>
        /// Graphics of the page currently being drawn. Each print method replaces it, so all
        /// helpers draw onto the page most recently passed in; calling a helper before any print
        /// method has run would use a null field.
        /// </summary>
        private XGraphics Xg;
        /// <summary>
        /// Fill for the page background and the central examination area; it is white in monochrome
        /// mode, so only lines and text remain.
        /// </summary>
        private XSolidBrush Xinnerbrush;
        /// <summary>
        /// Outline pen for boxes and frames, 0.5 points wide; unlike coordinates, pen widths are
        /// never multiplied by pdfScale.
        /// </summary>
        private XPen XpenRectangleRed;
        /// <summary>
        /// Factor from the 826-unit layout grid to page points, set at the start of each print
        /// method and used by every helper to scale positions and sizes.
        /// </summary>
        private float pdfScale;

        /// <summary>
        /// Text for the insurer box. Like the other properties it can only be set from inside this
        /// assembly, and DrawData skips it when it is null or empty.
        /// </summary>
        public string Krankenkasse { get; internal set; }

        public string NameLine1 { get; internal set; }

        public string NameLine2 { get; internal set; }

        public string NameLine3 { get; internal set; }

        public string Kassen_Nr { get; internal set; }

        public string Versicherten_Nr { get; internal set; }

        public string Status { get; internal set; }

        public string Betriebsstatten_Nr { get; internal set; }

        public string Arzt_Nr { get; internal set; }

        public string Datum { get; internal set; }

        /// <summary>
        /// Printed one character per cell into a nine-cell field; any characters beyond the ninth
        /// are cut off.
        /// </summary>
        public string Ik_Leistungserbringers { get; internal set; }

        /// <summary>
        /// Printed one character per cell into fourteen cells; any characters beyond the fourteenth
        /// are not shown.
        /// </summary>
        public string Rechnungsnummer { get; internal set; }

        /// <summary>
        /// Printed one character per cell into ten cells; any characters beyond the tenth are not
        /// shown.
        /// </summary>
        public string Belegnummer { get; internal set; }

        /// <summary>
        /// Ja and Nein are separate flags. DrawData crosses each box whose flag is true, so setting
        /// both marks both boxes and setting neither leaves both empty.
        /// </summary>
        public bool TragerEninesGeratesJa { get; internal set; }

        public bool TragerEninesGeratesNein { get; internal set; }

        /// <summary>
        /// Free text for the reason lines; DrawData wraps it into at most two lines of 416 units
        /// each and drops whatever does not fit.
        /// </summary>
        public string BlaBlaAnforderungen { get; internal set; }

        /// <summary>
        /// Birth date text, kept as an internal field rather than a property; DrawData prints it
        /// beside the "geb. am" label at x 280 without the usual 4-unit x offset.
        /// </summary>
        internal string geb_am;
        /// <summary>
        /// Each of the twelve ear-finding flags controls one cross in the Ohrbefund grid. Nothing
        /// keeps the choices in a row exclusive, so several crosses can appear in one row.
        /// </summary>
        public bool RechtsGehorgangEng { get; internal set; }

        public bool RechtsGehorgangNormal { get; internal set; }

        public bool RechtsGehorgangOperativErweitert { get; internal set; }

        public bool RechtsTrommelfellDurchlochert { get; internal set; }

        public bool RechtsTrommelfellFeucht { get; internal set; }

        public bool RechtsTrommelfellIntakt { get; internal set; }

        public bool LinksGehorgangEng { get; internal set; }

        public bool LinksGehorgangNormal { get; internal set; }

        public bool LinksGehorgangOperativErweitert { get; internal set; }

        public bool LinksTrommelfellDurchlochert { get; internal set; }

        public bool LinksTrommelfellFeucht { get; internal set; }

        public bool LinksTrommelfellIntakt { get; internal set; }

        /// <summary>
        /// The three Weber flags each draw an ellipse around their cell in the Weber row; they are
        /// independent, so more than one cell may be circled.
        /// </summary>
        public bool WeberL { get; internal set; }

        public bool WeberMed { get; internal set; }

        public bool WeberR { get; internal set; }

        /// <summary>
        /// Each Hörhilfe flag crosses one of the three boxes in the "Hörhilfe ist notwendig" row.
        /// </summary>
        public bool HorhilfeBeiderseits { get; internal set; }

        public bool HorhilfeLinks { get; internal set; }

        public bool HorhilfeRechts { get; internal set; }

        public bool FolgeUnfall { get; internal set; }

        public bool FolgeVersorgungsleiden { get; internal set; }

        /// <summary>
        /// The four tinnitus strings are centred in 32 by 24 boxes on the tinnitus row; a null or
        /// empty value leaves its box blank.
        /// </summary>
        public string TinnitusRechtsDB { get; internal set; }

        public string TinnitusRechtsKhz { get; internal set; }

        public string TinnitusLinksDB { get; internal set; }

        public string TinnitusLinksKhz { get; internal set; }

        /// <summary>
        /// Diagnosis text, wrapped into a first line of 456 units after the label and a second line
        /// of 528 units; anything beyond those two lines is dropped.
        /// </summary>
        public string Diagnose { get; internal set; }

        /// <summary>
        /// Font family for all helper text; the big R and L letters name a separate family directly
        /// where they are drawn.
        /// </summary>
        private string fontName = "Segoe UI";
        /// <summary>
        /// Thirteen hearing-loss labels in 10 dB steps, one per audiogram row; index 1, the 0 dB
        /// row, gets the heavier line.
        /// </summary>
        private string[] dbLabels = new string[] { "-10", "0", "10", "20", "30", "40", "50", "60", "70", "80", "90", "100", "110" };
        /// <summary>
        /// Fifteen frequency label slots. The loops skip indices 1, 3 and 5, and the empty last
        /// slot is dropped by the helper's empty-text check.
        /// </summary>
        private string[] freqLabels = new string[] { "0,125", "", "0,25", "", "0,5", "", "1", "1,5", "2", "3", "4", "6", "8", "10", "" };
        /// <summary>
        /// Eight speech-level labels in 15 dB steps, one per row of each speech chart.
        /// </summary>
        private string[] speechdbLabels = new string[] { "5", "20", "35", "50", "65", "80", "95", "110" };
        /// <summary>
        /// Seven sub-scale labels, drawn down a column inside each speech chart at 23.5-unit steps.
        /// </summary>
        private string[] speechSubParts = new string[] { "0", "10", "20", "30", "40", "50", "60" };
        /// <summary>
        /// Six intelligibility labels, drawn along the top of each speech chart 47 units apart.
        /// </summary>
        private string[] speechParts = new string[] { "0", "20", "40", "60", "80", "100" };
        /// <summary>
        /// Impedance session that PrintPDFPage1 hands to DrawData through this field; it is null
        /// when no impedance session was passed.
        /// </summary>
        private ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms.Form15Session impedance;

        /// <summary>
        /// Builds the palette once for the chosen colour mode. Every page drawn by this instance
        /// shares it, so a different mode needs a new instance.
        /// </summary>
        public Form15PDFCreater(bool color)
        {
            // The white, black and light brushes and the first line colour are the same in both
            // modes; only the values inside the branch differ.
            brushWhite = new SolidBrush(System.Drawing.Color.White);
            brushBlack = new SolidBrush(System.Drawing.Color.Black);
            brushRedLight = new SolidBrush(System.Drawing.Color.FromArgb(253, 221, 208));
            elementeColorRed = System.Drawing.Color.FromArgb(236, 30, 37);
            // In colour mode the form uses red lines on a light green background; in monochrome
            // mode it uses dark grey text and black lines on white. The same choice is repeated
            // below for the PDF brushes, which are the ones actually used for drawing.
            if (color)
            {
                brushRed = new SolidBrush(System.Drawing.Color.FromArgb(236, 30, 37));
                innerbrush = new SolidBrush(System.Drawing.Color.FromArgb(214, 234, 212));
                elementeColorRed = System.Drawing.Color.FromArgb(236, 30, 37);
                penRectangleRed = new Pen(System.Drawing.Color.FromArgb(236, 30, 37), 0.5f);
                brushBigFont = new SolidBrush(System.Drawing.Color.White);
            }
            else
            {
                brushRed = new SolidBrush(System.Drawing.Color.FromArgb(51, 51, 51));
                innerbrush = new SolidBrush(System.Drawing.Color.White);
                elementeColorRed = System.Drawing.Color.Black;
                penRectangleRed = new Pen(System.Drawing.Color.Black, 0.5f);
                brushBigFont = new SolidBrush(System.Drawing.Color.FromArgb(253, 221, 208));
            }

            // The same mode-independent colours for PdfSharp. XelementeColorRed gets a default
            // here that both branches below overwrite.
            XbrushWhite = new XSolidBrush(XColor.FromKnownColor(XKnownColor.White));
            XbrushBlack = new XSolidBrush(XColor.FromKnownColor(XKnownColor.Black));
            XbrushRedLight = new XSolidBrush(XColor.FromArgb(253, 221, 208));
            XelementeColorRed = XColor.FromArgb(236, 30, 37);
            if (color == true)
            {
                XbrushRed = new XSolidBrush(XColor.FromArgb(236, 30, 37));
                Xinnerbrush = new XSolidBrush(XColor.FromArgb(214, 234, 212));
                XelementeColorRed = XColor.FromArgb(236, 30, 37);
                XpenRectangleRed = new XPen(XColor.FromArgb(236, 30, 37), 0.5);
                XbrushBigFont = new XSolidBrush(XColor.FromKnownColor(XKnownColor.White));
            }
            else
            {
                XbrushRed = new XSolidBrush(XColor.FromArgb(51, 51, 51));
                Xinnerbrush = new XSolidBrush(XColor.FromArgb(255, 255, 255));
                XelementeColorRed = XColors.Black;
                XpenRectangleRed = new XPen(XColor.FromArgb(0, 0, 0), 0.5);
                XbrushBigFont = new XSolidBrush(XColor.FromArgb(253, 221, 208));
            }
        }

        /// <summary>
        /// Right-aligns the text so it ends move units left of x. Empty or single-space text is
        /// skipped.
        /// </summary>
        public void DrawStringRight(float fontsize, bool Bold, XBrush brush, string text, float x, float y, float move)
        {
            // Only exactly "" and " " are skipped; a string of two spaces or other whitespace is
            // still drawn.
            if (text == "" || text == " ")
                return;
            XFont font = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            // The width is measured on the scaled graphics, so it is subtracted after x has been
            // scaled. With pdfScale 0.72, x 147 and move 5, the text ends at 142 × 0.72 ≈ 102.2
            // points.
            float width = (float)Xg.MeasureString(text, font).Width;
            // The text's baseline is placed one font height below y, so y marks the top of the
            // text.
            XPoint position = new XPoint((x - move) * pdfScale - width, (y + font.Height) * pdfScale);
            Xg.DrawString(text, font, brush, position);
        }

        public void DrawStringLeft(float fontsize, bool Bold, XBrush brush, string text, float x, float y)
        {
            if (text == "" || text == " ")
                return;
            XFont font = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            // The baseline is placed fontsize below y, so y marks roughly the top of the text.
            XPoint position = new XPoint(x * pdfScale, (y + fontsize) * pdfScale);
            Xg.DrawString(text, font, brush, position);
        }

        /// <summary>
        /// Centres the text vertically in a box of the given height; if the font is taller than the
        /// box, it is aligned to the top instead.
        /// </summary>
        private void DrawStringLeft(float fontsize, bool bold, Color color, string text, int x, int y, int width, int height)
        {
            if (text == "" || text == " ")
                return;
            XFont font = new XFont(fontName, fontsize, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            // Half of the spare height goes above the text. With a box 25 high and a font height
            // of 17, the text starts 4 units lower.
            float move = (height - font.Height) / 2;
            if (move < 0)
                move = 0;
            // Here fontsize is added after scaling, unlike the other overloads where it is added
            // before, so it is not scaled again.
            XPoint position = new XPoint(x * pdfScale, (y + move) * pdfScale + fontsize);
            // The System.Drawing colour is converted channel by channel, alpha included, into a
            // new PdfSharp brush on each call.
            Xg.DrawString(text, font, new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B)), position);
        }

        /// <summary>
        /// Positions text from its top-left corner. The offsets are added in layout units before
        /// scaling, and the baseline falls fontsize below y plus offsetY; DrawData passes 4 and 4
        /// so values sit inside the header boxes.
        /// </summary>
        public void DrawStringInRect(float fontsize, bool Bold, Color color, string text, float x, float y, float offsetX, float offsetY)
        {
            if (text == "" || text == " ")
                return;
            XBrush brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
            XFont font = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            XPoint position = new XPoint((x + offsetX) * pdfScale, (y + fontsize + offsetY) * pdfScale);
            Xg.DrawString(text, font, brush, position);
        }

        /// <summary>
        /// XStringFormats.Center centres the text both ways in the scaled rectangle. The text is
        /// not shrunk to fit, so a long string extends past the rectangle.
        /// </summary>
        public void DrawStringCenterRect(float fontsize, bool Bold, XBrush brush, string text, float x, float y, float width, float height)
        {
            if (text == "" || text == " ")
                return;
            XRect rect = new XRect(x * pdfScale, y * pdfScale, width * pdfScale, height * pdfScale);
            XFont font = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            XSize tmp = Xg.MeasureString(text, font);
            Xg.DrawString(text, font, brush, rect, XStringFormats.Center);
        }

        /// <summary>
        /// Same centring as the brush overload, for callers holding a System.Drawing colour;
        /// DrawData uses it to print black values into cells.
        /// </summary>
        public void DrawStringCenterRect(float fontsize, bool Bold, Color color, string text, float x, float y, float width, float height)
        {
            if (text == "" || text == " ")
                return;
            XBrush brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
            XRect rect = new XRect(x * pdfScale, y * pdfScale, width * pdfScale, height * pdfScale);
            XFont font = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            var tmp = Xg.MeasureString(text, font);
            Xg.DrawString(text, font, brush, rect, XStringFormats.Center);
        }

        /// <summary>
        /// All four coordinates are scaled, while the pen width is passed on as given.
        /// </summary>
        public void DrawLine(XPen pen, float x1, float y1, float x2, float y2)
        {
            Xg.DrawLine(pen, Convert.ToDouble(x1 * pdfScale), Convert.ToDouble(y1 * pdfScale), Convert.ToDouble(x2 * pdfScale), Convert.ToDouble(y2 * pdfScale));
        }

        /// <summary>
        /// Outline only. PrintPDFPage1 usually fills a box with the brush overload first and
        /// outlines it afterwards, because a fill drawn later would cover the frame.
        /// </summary>
        public void DrawRect(XPen pen, float x, float y, float width, float height)
        {
            Xg.DrawRectangle(pen, new XRect(x * pdfScale, y * pdfScale, width * pdfScale, height * pdfScale));
        }

        /// <summary>
        /// Fill only, with no border; the fill covers anything drawn earlier in the same area.
        /// </summary>
        public void DrawRect(XBrush brush, float x, float y, float width, float height)
        {
            Xg.DrawRectangle(brush, new XRect(x * pdfScale, y * pdfScale, width * pdfScale, height * pdfScale));
        }

        /// <summary>
        /// Each point is scaled, and PdfSharp then draws a smooth curve through the points in list
        /// order; the reference curves on page one pass eight or nine points each.
        /// </summary>
        public void DrawCurve(XPen pen, List<PointF> list)
        {
            List<XPoint> points = new List<XPoint>();
            foreach (System.Drawing.PointF point in list)
            {
                points.Add(new XPoint(point.X * pdfScale, point.Y * pdfScale));
            }
            Xg.DrawCurve(pen, points.ToArray());
        }

        /// <summary>
        /// The ellipse is inscribed in the scaled rectangle, and lineWidth is used as given in
        /// points.
        /// </summary>
        private void DrawCirkel(Color color, float lineWidth, int x, int y, int width, int height)
        {
            Xg.DrawEllipse(new XPen(XColor.FromArgb(color.A, color.R, color.G, color.B), lineWidth), new XRect(x * pdfScale, y * pdfScale, width * pdfScale, height * pdfScale));
        }

        /// <summary>
        /// Draws the image centred in the box. It is never enlarged; when it is too big, it is
        /// shrunk by the larger of the two ratios so that it fits in both directions while keeping
        /// its aspect ratio.
        /// </summary>
        private void DrawImage(Image logo, float x, float y, float width, float height)
        {
            // The ratio compares image pixels with box points; e.g. a 350-wide image in a 175-wide
            // box at scale 1 gives 2, which halves the image.
            float widthRatio = (logo.Width / (width * pdfScale));
            // The same comparison is made for the height.
            float heightRatio = (logo.Height / (height * pdfScale));
            // When both ratios are at most 1, the image keeps its own size, taking its pixel count
            // as points, and is centred by splitting the spare width and height evenly.
            if (widthRatio <= 1 && heightRatio <= 1)
            {
                float widthMove = (width * pdfScale - logo.Width) / 2;
                float heightMove = (height * pdfScale - logo.Height) / 2;
                XRect dest = new XRect(x * pdfScale + widthMove, y * pdfScale + heightMove, logo.Width, logo.Height);
                XRect source = new XRect(0.0, 0.0, logo.Width, logo.Height);
                Xg.DrawImage(logo.ToXImage(), dest, source, XGraphicsUnit.Point);
            }
            else
            {
                // The larger ratio belongs to the tighter direction. A 400 by 118 image in a 175
                // by 118 box at scale 1 gives ratios 2.29 and 1, so it is drawn 175 by about 51.6
                // and moved down by about 33.2 to centre it.
                float scale = Math.Max(widthRatio, heightRatio);
                float widthMove = (width * pdfScale - logo.Width / scale) / 2;
                float heightMove = (height * pdfScale - logo.Height / scale) / 2;
                XRect dest = new XRect(x * pdfScale + widthMove, y * pdfScale + heightMove, logo.Width / scale, logo.Height / scale);
                XRect source = new XRect(0.0, 0.0, logo.Width, logo.Height);
                Xg.DrawImage(logo.ToXImage(), dest, source, XGraphicsUnit.Point);
            }
        }

        /// <summary>
        /// Builds the font the same way as the drawing helpers, so the measured width matches what
        /// they draw; the result is in scaled page points.
        /// </summary>
        private XSize MeasureString(string text, bool Bold, float fontsize)
        {
            XFont titleFont = new XFont(fontName, fontsize, Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
            return Xg.MeasureString(text, titleFont);
        }

        /// <summary>
        /// Draws the whole first page in layers: the background and frames, all labels and empty
        /// boxes, then DrawData's values, and last the audiogram and speech curves from the passed
        /// sessions. Any of the three sessions may be null, and so may logo; each missing part is
        /// left blank.
        /// </summary>
        public void PrintPDFPage1(PdfPage page, Image logo,
            ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms.Form15Session aud,
            ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms.Form15Session speech,
            ZALNERO.SuiteCommon.SuiteCommonLibrary.PdfForms.Form15Session imp)
        {
            // All coordinates in this class are laid out on a 826-wide grid and multiplied by
            // pdfScale, so the form fills any page width; for an A4 page of 595 points the factor
            // is about 0.72.
            pdfScale = (float)page.Width.Point / 826;

            // A new graphics object is opened on each call, so every page gets its own drawing
            // surface.
            Xg = XGraphics.FromPdfPage(page);

            // fontmul enlarges all page-one text sizes by a quarter. At pdfScale 0.72, fontsize3
            // is 0.72 × 8.25 × 1.25 ≈ 7.4 points.
            float fontmul = 1.25F;
            float fontsize1 = pdfScale * 14.5F * fontmul;
            float fontsize2 = pdfScale * 10F * fontmul;
            float fontsize3 = pdfScale * 8.25F * fontmul;
            float fontsize4 = pdfScale * 7F * fontmul;
            float fontsize5 = pdfScale * 6F * fontmul;
            float fontsize6 = pdfScale * 6.5F * fontmul;
            float bigFontSize = pdfScale * 62 * fontmul;

            // HighQuality smoothing applies to every line, box and curve drawn later on this page.
            Xg.SmoothingMode = XSmoothingMode.HighQuality;

            // This pen is fully transparent, so the box it outlines shows no border.
            XPen XWhitePen = new XPen(XColor.FromArgb(0, 255, 255, 255), 0.5);
            // REDPen draws the divider and grid lines in the same colour and 0.5 width as the
            // frame pen.
            XPen REDPen = new XPen(XelementeColorRed, 0.5);

            // Hintergrund
            DrawRect(XpenRectangleRed, 0, 0, 826, 1169);
            // The inner fill leaves a strip of about 7 to 8 units inside the outer frame, so the
            // frame line stays visible around the page.
            DrawRect(Xinnerbrush, 8, 8, 811, 1154);

            //Krankenkasse
            DrawRect(XbrushWhite, 35, 20, 314, 184);
            // The white fill is drawn before the outline so the outline stays on top. The box
            // holds the whole insurer and patient header, 314 by 184 units.
            DrawRect(XpenRectangleRed, 35, 20, 314, 184);
            DrawStringLeft(fontsize4, false, XbrushRed, "Krankenkasse bzw. Kostenträger", 38, 23);

            //Patient
            DrawStringLeft(fontsize4, false, XbrushRed, "Name, Vorname des Versicherten", 38, 62);
            DrawStringLeft(fontsize4, false, XbrushRed, "geb. am", 287, 83);

            DrawStringLeft(fontsize4, false, XbrushRed, "Kassen-Nr.", 38, 141);
            DrawStringLeft(fontsize4, false, XbrushRed, "Versicherten-Nr.", 124, 141);
            DrawStringLeft(fontsize4, false, XbrushRed, "Status", 258, 141);

            DrawStringLeft(fontsize4, false, XbrushRed, "Betriebsstätten-Nr.", 38, 174);
            DrawStringLeft(fontsize4, false, XbrushRed, "Arzt-Nr.", 148, 174);
            DrawStringLeft(fontsize4, false, XbrushRed, "Datum", 258, 174);

            // These rules split the header into the insurer band from 20 to 59, the name band from
            // 59 to 138, and two number rows from 138 to 171 and from 171 to 204.
            DrawLine(REDPen, 35, 59, 349, 59);
            DrawLine(REDPen, 35, 138, 349, 138);
            DrawLine(REDPen, 35, 171, 349, 171);

            // Short 12-unit ticks rise from the bottom of each number row, separating the fields
            // without crossing the labels above them.
            DrawLine(REDPen, 121, 171, 121, 159);
            DrawLine(REDPen, 255, 171, 255, 159);
            DrawLine(REDPen, 255, 204, 255, 192);
            DrawLine(REDPen, 145, 204, 145, 192);

            //IK des Leistungserbringers
            DrawRect(XbrushWhite, 374, 39, 129, 20);
            // The IK field is 129 by 20 and is split into nine cells by the loop below.
            DrawRect(XpenRectangleRed, 374, 39, 129, 20);

            // Eight dividers spaced 14.44444 units apart split the 129-wide field into nine cells,
            // matching the nine characters drawn in DrawData.
            for (int i = 0; i < 8; i++)
            {
                DrawLine(REDPen, 374 + 14 + i * 14.44444F, 39, 374 + 14 + i * 14.44444F, 59);
            }

            //Rechnungsnummer
            DrawRect(XbrushWhite, 374, 73, 201, 20);
            // The invoice number field is 201 by 20 and is split into fourteen cells.
            DrawRect(XpenRectangleRed, 374, 73, 201, 20);

            // Thirteen dividers spaced 14.42857 units apart split the 201-wide field into fourteen
            // cells, matching the fourteen characters drawn in DrawData.
            for (int i = 0; i < 13; i++)
            {
                DrawLine(REDPen, 374 + 14 + i * 14.42857F, 73, 374 + 14 + i * 14.42857F, 93);
            }

            //Belegnummer
            DrawRect(XbrushWhite, 374 + 216, 73, 144, 20);
            // The Belegnummer field starts 216 units to the right of the invoice field, leaving a
            // 15-unit gap. Its first divider at 604 is 14 units into the field, like the first
            // divider of the other fields.
            DrawRect(XpenRectangleRed, 374 + 216, 73, 144, 20);

            // Nine dividers spaced 14.5 units apart split the 144-wide field into ten cells,
            // matching the ten characters drawn in DrawData.
            for (int i = 0; i < 9; i++)
            {
                DrawLine(REDPen, 374 + 230 + i * 14.5F, 73, 374 + 230 + i * 14.5F, 93);
            }

            // A two-line answer area, 416 by 50, outlined with the transparent pen so only the two
            // ruled lines at 25-unit steps show. DrawData writes the wrapped reason text on these
            // lines.
            DrawRect(XbrushWhite, 374, 155, 416, 50);
            DrawRect(XWhitePen, 374, 155, 416, 50);
            DrawLine(REDPen, 374, 155 + 25, 374 + 415, 155 + 25);
            DrawLine(REDPen, 374, 155 + 25 + 25, 374 + 415, 155 + 25 + 25);

            // The ja and nein boxes are 24 units square at x 695 and 765; DrawData places its
            // crosses 2 units inside them.
            DrawRect(XbrushWhite, 374 + 321, 102, 24, 24);
            DrawRect(XpenRectangleRed, 374 + 321, 102, 24, 24);
            DrawRect(XbrushWhite, 374 + 391, 102, 24, 24);
            DrawRect(XpenRectangleRed, 374 + 391, 102, 24, 24);

            // The title uses the largest bold size, with its second line stacked below the first.
            DrawStringLeft(fontsize1, true, XbrushRed, "Ohrenärztliche", 374 + 148, 16);
            DrawStringLeft(fontsize1, true, XbrushRed, "Verordnung einer Hörhilfe", 374 + 148, 16 + fontsize1 + 5);
            // The form number sits at the top right, on the same line as the first title line.
            DrawStringLeft(fontsize1, true, XbrushRed, "15", 782, 16);

            DrawStringLeft(fontsize3, false, XbrushRed, "Der Anspruchsberechtigte war schon Träger eines Gerätes", 374 - 1, 109);
            DrawStringLeft(fontsize3, false, XbrushRed, "ja", 374 + 306, 109);
            DrawStringLeft(fontsize3, false, XbrushRed, "nein", 374 + 365, 109);

            DrawStringLeft(fontsize5, false, XbrushRed, "IK des Leistungserbringers", 374 - 1, 28);
            DrawStringLeft(fontsize5, false, XbrushRed, "Rechnungsnummer", 374 - 1, 64);
            DrawStringLeft(fontsize5, false, XbrushRed, "Belegnummer", 374 - 1 + 216, 64);

            DrawStringLeft(fontsize3, false, XbrushRed, "Falls ja,", 374 - 1, 128);
            DrawStringLeft(fontsize3, false, XbrushRed, "warum entspricht das bisher getragene Gerät nicht mehr den Anforderungen?", 374 - 1, 128 + fontsize3 + 5);

            // The large letters are drawn straight onto Xg rather than through a helper, so the
            // scaling is applied by hand here; the baseline lies bigFontSize below y 219.
            Xg.DrawString("R", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushBigFont, new XPoint((374 - 8) * pdfScale, (219 + bigFontSize) * pdfScale));
            Xg.DrawString("L", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushBigFont, new XPoint((466 - 8) * pdfScale, (219 + bigFontSize) * pdfScale));

            DrawStringLeft(fontsize4, false, XbrushRed, "Rechts", 374, 220);
            DrawStringLeft(fontsize4, false, XbrushRed, "Links", 374 + 91, 220);

            // The examination area is 731 by 660 and is split into four outlined quadrants 294
            // wide. That leaves the middle column from 373 to 516 for the Weber, noise and
            // impedance tables.
            DrawRect(Xinnerbrush, 79, 292, 731, 660);
            DrawRect(XpenRectangleRed, 79, 292, 731, 660);
            DrawRect(XpenRectangleRed, 79, 292, 294, 326);
            DrawRect(XpenRectangleRed, 516, 292, 294, 326);
            DrawRect(XpenRectangleRed, 79, 618, 294, 334);
            DrawRect(XpenRectangleRed, 516, 618, 294, 334);

            // This line runs along the boundary between the upper and lower quadrants, from 80 to
            // 809, with a fresh pen in the label colour.
            Xg.DrawLine(new XPen(XbrushRed.Color, 0.5), new XPoint(80 * pdfScale, 618 * pdfScale), new XPoint(809 * pdfScale, 618 * pdfScale));
            // This narrow white strip blanks out the frame line between the two ear-finding areas.
            DrawRect(XbrushWhite, 375 + 67, 206, 4, 85);

            DrawStringLeft(fontsize2, true, XbrushRed, "Ohrbefund", 78, 212);

            // Each label is right-aligned so that it ends 5 units left of its box; the right-ear
            // boxes start at 147, 249 and 328.
            DrawStringRight(fontsize3, true, XbrushRed, "Gehörgang", 147, 230, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "normal", 147, 240, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "operativ", 248 + 1, 230, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "erweitert", 248 + 1, 240, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "eng", 328, 240, 5);

            DrawStringRight(fontsize3, true, XbrushRed, "Trommelfell", 147, 255, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "intakt", 147, 265, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "durchlöchert", 248 + 1, 265, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "feucht", 328, 265, 5);

            // Separates the Gehörgang row from the Trommelfell row of the right-ear finding.
            DrawLine(REDPen, 78, 254, 349, 254);

            // Six boxes in two rows of three: columns 147, 249 and 328, rows 230 and 254.
            // DrawData's crosses use the same columns plus 2.
            DrawRect(XbrushWhite, 147, 230, 24, 24);
            DrawRect(XpenRectangleRed, 147, 230, 24, 24);
            DrawRect(XbrushWhite, 249, 230, 24, 24);
            DrawRect(XpenRectangleRed, 249, 230, 24, 24);
            DrawRect(XbrushWhite, 328, 230, 24, 24);
            DrawRect(XpenRectangleRed, 328, 230, 24, 24);

            DrawRect(XbrushWhite, 147, 254, 24, 24);
            DrawRect(XpenRectangleRed, 147, 254, 24, 24);
            DrawRect(XbrushWhite, 249, 254, 24, 24);
            DrawRect(XpenRectangleRed, 249, 254, 24, 24);
            DrawRect(XbrushWhite, 328, 254, 24, 24);
            DrawRect(XpenRectangleRed, 328, 254, 24, 24);

            DrawStringLeft(fontsize2, true, XbrushRed, "Ohrbefund", 374 + 138, 212);

            // The left-ear finding repeats the right-ear layout, shifted 437 units to the right.
            DrawStringRight(fontsize3, true, XbrushRed, "Gehörgang", 147 + 437, 230, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "normal", 147 + 437, 240, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "operativ", 248 + 1 + 437, 230, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "erweitert", 248 + 1 + 437, 240, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "eng", 328 + 437, 240, 5);

            DrawStringRight(fontsize3, true, XbrushRed, "Trommelfell", 147 + 437, 255, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "intakt", 147 + 437, 265, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "durchlöchert", 248 + 1 + 437, 265, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "feucht", 328 + 437, 265, 5);

            DrawLine(REDPen, 374 + 141, 254, 374 + 414, 254);

            DrawRect(XbrushWhite, 147 + 437, 230, 24, 24);
            DrawRect(XpenRectangleRed, 147 + 437, 230, 24, 24);
            DrawRect(XbrushWhite, 248 + 1 + 437, 230, 24, 24);
            DrawRect(XpenRectangleRed, 248 + 1 + 437, 230, 24, 24);
            DrawRect(XbrushWhite, 328 + 437, 230, 24, 24);
            DrawRect(XpenRectangleRed, 328 + 437, 230, 24, 24);

            DrawRect(XbrushWhite, 147 + 437, 254, 24, 24);
            DrawRect(XpenRectangleRed, 147 + 437, 254, 24, 24);
            DrawRect(XbrushWhite, 248 + 1 + 437, 254, 24, 24);
            DrawRect(XpenRectangleRed, 248 + 1 + 437, 254, 24, 24);
            DrawRect(XbrushWhite, 328 + 437, 254, 24, 24);
            DrawRect(XpenRectangleRed, 328 + 437, 254, 24, 24);

            // The Weber row has three cells 42, 58 and 43 wide, which together fill the 143-unit
            // middle column.
            DrawRect(XbrushWhite, 373, 307, 42, 20);
            DrawRect(XpenRectangleRed, 373, 307, 42, 20);
            DrawStringCenterRect(fontsize3, false, XbrushRed, "R", 373, 307, 42, 20);
            DrawRect(XbrushWhite, 415, 307, 58, 20);
            DrawRect(XpenRectangleRed, 415, 307, 58, 20);
            DrawStringCenterRect(fontsize3, false, XbrushRed, "med.", 415, 307, 58, 20);
            DrawRect(XbrushWhite, 473, 307, 43, 20);
            DrawRect(XpenRectangleRed, 473, 307, 43, 20);
            DrawStringCenterRect(fontsize3, false, XbrushRed, "L", 473, 307, 43, 20);

            DrawStringCenterRect(fontsize3, true, XbrushRed, "Weber bei 500 Hz", 373, 287, 143, 22);

            // The noise scale column is 58 wide, since the width expression reduces to 99 − 41,
            // and 235 high; it starts 36 units below the Weber row.
            DrawRect(XbrushWhite, 374 + 41, 307 + 36, 374 + 99 - 374 - 41, 523 - 288);
            DrawRect(XpenRectangleRed, 374 + 41, 307 + 36, 374 + 99 - 374 - 41, 523 - 288);

            DrawStringCenterRect(fontsize3, true, XbrushRed, "Geräusch", 373, 325, 143, 20);

            // Eleven labels for eleven ticks; the last one names the unit instead of a value.
            string[] noiseLabels = new string[] { " 0", "10", "20", "30", "40", "50", "60", "70", "80", "90", "dB" };
            for (int i = 0; i < 11; i++)
            {
                // Ticks 11 units long come in from both edges of the column at 19.58333-unit
                // steps. Each label box starts half a step above its tick, which centres the label
                // on it; the last tick, at i = 10, lies at about 557.8.
                DrawLine(REDPen, 374 + 41, 362 + 19.58333F * i, 374 + 52, 362 + 19.58333F * i);
                DrawLine(REDPen, 374 + 88, 362 + 19.58333F * i, 374 + 99, 362 + 19.58333F * i);
                DrawStringCenterRect(fontsize3, false, XbrushRed, noiseLabels[i], 374 + 41, 362 + 19.58333F * i - 19.58333F / 2, 374 + 99 - 374 - 41, 19.58333F);
            }

            DrawRect(XbrushWhite, 442, 579, 4, 38);
            // The right-ear audiogram is 245 by 275 at x 118.
            DrawRect(XbrushWhite, 118, 323, 245, 275);
            DrawRect(XpenRectangleRed, 118, 323, 245, 275);

            // One column step is 245 / 13, about 18.85 units; the vertical grid starts 37 units
            // in, and indices 1 and 3 are skipped to match the empty frequency labels.
            float columnStep = (float)(363 - 118) / 13;
            // One dB row is 275 / 14, about 19.64 units; 13 labels from -10 to 110 use the rows,
            // and the 0 dB row (index 1) gets the heavier line.
            float rowStep = (float)(598 - 323) / 14;
            // The big letter is drawn before the grid so the grid lines pass over it.
            Xg.DrawString("R", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushRedLight, new XPoint((118 + 9) * pdfScale, (334 + bigFontSize) * pdfScale));
            // This pen is 1.1 wide, heavier than the 0.5 grid lines, to mark the 0 dB reference.
            XPen zeroDbLinePen = new XPen(XbrushRed.Color, 1.1);
            for (int i = 0; i < 13; i++)
            {
                // Each label sits 6 units above its line and ends at x 115, 3 units left of the
                // chart. For i = 1 the line lies at 343 + 19.64 ≈ 362.6.
                DrawStringRight(fontsize3, false, XbrushRed, dbLabels[i], 115, 323 + 14 + i * rowStep, 0);
                DrawLine(i == 1 ? zeroDbLinePen : REDPen, 118, 323 + 20 + i * rowStep, 118 + 245, 323 + 20 + i * rowStep);
            }
            // Nine of the eleven positions get a line. The last one, at 155 + 10 × 18.85 ≈ 343.5,
            // stays inside the chart's right edge at 363.
            for (int i = 0; i < 11; i++)
            {
                if (i == 1 || i == 3)
                    continue;
                DrawLine(REDPen, 118 + 37 + i * columnStep, 323, 118 + 37 + i * columnStep, 598);
            }

            // The frequency labels use one more step than the grid lines, and their empty entries
            // at 1, 3 and 5 are skipped.
            for (int i = 0; i < 15; i++)
            {
                if (i == 1 || i == 3 || i == 5)
                    continue;
                // Each label box is 40 wide and centred at 118 + i × columnStep. For index 2
                // ("0,25") that is about 155.7, next to the first vertical line at 155.
                DrawStringCenterRect(fontsize3, false, XbrushRed, freqLabels[i], 118 - 20 + i * columnStep, 323 - 14, 40, 14);
            }
            // 1 × 58 + 58 evaluates to 116.
            DrawStringLeft(fontsize3, true, XbrushRed, "Frequenz in kHz", 1 * 58 + 58, 295);
            DrawStringLeft(fontsize3, true, XbrushRed, "Unbehaglichkeitsschwelle bitte eintragen", 115, 323 + 275 + 4);

            // Rotating by -90 degrees about the origin makes the text run upward, so these labels
            // use negative x for the position down the page and y for the position across it.
            XGraphicsState savedState = Xg.Save();
            Xg.RotateAtTransform(-90, new XPoint(0, 0));
            DrawStringLeft(fontsize3, false, XbrushRed, "Hörverlust in dB", -420, 85);
            DrawStringLeft(fontsize3, false, XbrushRed, "Hörverlust in dB", -420, 521);
            Xg.Restore(savedState);

            // The left-ear audiogram repeats the same layout at x 555.
            DrawRect(XbrushWhite, 555, 323, 245, 275);
            DrawRect(XpenRectangleRed, 555, 323, 245, 275);

            Xg.DrawString("L", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushRedLight, new XPoint((555 + 185) * pdfScale, (334 + bigFontSize) * pdfScale));

            for (int i = 0; i < 13; i++)
            {
                // Here the labels end at 552, because move is 1.
                DrawStringRight(fontsize3, false, XbrushRed, dbLabels[i], 553, 323 + 14 + i * rowStep, 1);
                DrawLine(i == 1 ? zeroDbLinePen : REDPen, 555, 323 + 20 + i * rowStep, 555 + 245, 323 + 20 + i * rowStep);
            }
            for (int i = 0; i < 11; i++)
            {
                if (i == 1 || i == 3)
                    continue;
                DrawLine(REDPen, 555 + 37 + i * columnStep, 323, 555 + 37 + i * columnStep, 598);
            }

            for (int i = 0; i < 15; i++)
            {
                if (i == 1 || i == 3 || i == 5)
                    continue;
                // 535 is 555 − 20, the same centring offset as on the right-ear chart.
                DrawStringCenterRect(fontsize3, false, XbrushRed, freqLabels[i], 535 + i * columnStep, 323 - 14, 40, 14);
            }

            DrawStringLeft(fontsize3, true, XbrushRed, "Frequenz in kHz", 552, 295);
            DrawStringLeft(fontsize3, true, XbrushRed, "Unbehaglichkeitsschwelle bitte eintragen", 552, 323 + 275 + 4);

            // The right-ear speech chart is 235 by 282.
            DrawRect(XbrushWhite, 118, 646, 235, 282);
            DrawRect(XpenRectangleRed, 118, 646, 235, 282);

            Xg.DrawString("R", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushRedLight, new XPoint((118 + 9) * pdfScale, (657 + bigFontSize) * pdfScale));

            // One speech-level row is 282 / 8 = 35.25 units for the eight labels from 5 to 110 dB.
            float speechRowStep = (float)(928 - 646) / 8;

            // 23 lines at 11.75 units give half-steps of the 23.5-unit column spacing used for the
            // sub-scale.
            for (int i = 0; i < 23; i++)
            {
                // The last of the 23 lines falls at 657 + 22 × 11.75 = 915.5.
                DrawLine(REDPen, 118, 646 + 11 + i * 11.75F, 118 + 235, 646 + 11 + i * 11.75F);
            }

            // Nine vertical lines run from x 141 to 329 at 23.5-unit spacing.
            for (int i = 0; i < 9; i++)
            {
                DrawLine(REDPen, 141 + i * 23.5F, 646, 141 + i * 23.5F, 928);
            }

            // These curves are fixed reference lines printed with the empty form; the patient's
            // results are painted separately.
            DrawCurve(REDPen, new List<PointF>() { new PointF(118, 672), new PointF(164, 681), new PointF(212, 688), new PointF(260 + 0, 694), new PointF(283, 697), new PointF(306, 702), new PointF(331, 708), new PointF(353, 715) });
            DrawCurve(REDPen, new List<PointF>() { new PointF(118, 685), new PointF(141, 693), new PointF(185, 702), new PointF(212, 708), new PointF(256, 719), new PointF(283, 728), new PointF(304, 734), new PointF(331, 744), new PointF(353, 755) });

            for (int i = 0; i < 8; i++)
            {
                // The speech-level labels start at y 651 and step down by 35.25.
                DrawStringRight(fontsize3, false, XbrushRed, speechdbLabels[i], 115, 651 + i * speechRowStep, 0);
            }

            for (int i = 0; i < 7; i++)
            {
                // The sub-scale labels run down a column that ends at x 241, inside the chart,
                // starting at y 680 and stepping by 23.5.
                DrawStringRight(fontsize3, false, XbrushRed, speechSubParts[i], 241, 680 + i * 23.5F, 0);
            }

            for (int i = 0; i < 6; i++)
            {
                // The intelligibility labels run along the top at y 632, each ending at 123 + i ×
                // 47, so the last one ends at 358.
                DrawStringRight(fontsize3, false, XbrushRed, speechParts[i], 123 + i * 47 - 0, 632, 0);
            }

            DrawStringLeft(fontsize3, true, XbrushRed, "Verständlichkeit in %", 116, 622);

            DrawStringLeft(fontsize3, true, XbrushRed, "Diskriminationsverlust in %", 116, 646 + 291);

            DrawRect(XbrushWhite, 212, 846, 22, 81);

            // The left-ear speech chart at 555 repeats the right-ear chart, and its labels below
            // are shifted 437 units.
            DrawRect(XbrushWhite, 555, 646, 235, 282);
            DrawRect(XpenRectangleRed, 555, 646, 235, 282);

            Xg.DrawString("L", new XFont("Helvetica CE 55 Roman", bigFontSize, XFontStyleEx.Bold), XbrushRedLight, new XPoint((555 + 185) * pdfScale, (657 + bigFontSize) * pdfScale));

            for (int i = 0; i < 23; i++)
            {
                DrawLine(REDPen, 555, 646 + 11 + i * 11.75F, 555 + 235, 646 + 11 + i * 11.75F);
            }

            for (int i = 0; i < 9; i++)
            {
                DrawLine(REDPen, 578 + i * 23.5F, 646, 578 + i * 23.5F, 928);
            }

            // The same reference curves as on the right-ear chart, with each x moved roughly 437
            // units.
            DrawCurve(REDPen, new List<PointF>() { new PointF(555, 672), new PointF(600, 681), new PointF(648, 688), new PointF(696, 694), new PointF(719, 697), new PointF(742, 702), new PointF(767, 708), new PointF(790, 715) });
            DrawCurve(REDPen, new List<PointF>() { new PointF(555, 685), new PointF(577, 693), new PointF(621, 702), new PointF(648, 708), new PointF(692, 719), new PointF(719, 728), new PointF(740, 734), new PointF(767, 744), new PointF(790, 755) });

            for (int i = 0; i < 8; i++)
            {
                DrawStringRight(fontsize3, false, XbrushRed, speechdbLabels[i], 555 - 4, 651 + i * speechRowStep, 0);
            }

            for (int i = 0; i < 7; i++)
            {
                DrawStringRight(fontsize3, false, XbrushRed, speechSubParts[i], 241 + 437, 680 + i * 23.5F, 0);
            }

            for (int i = 0; i < 6; i++)
            {
                DrawStringRight(fontsize3, false, XbrushRed, speechParts[i], 123 + i * 47 - 0 + 437, 632, 0);
            }

            DrawRect(XbrushWhite, 555 + 94, 846, 22, 81);

            // The state is saved before rotating and restored afterwards, so everything drawn
            // later is upright again.
            savedState = Xg.Save();
            Xg.RotateAtTransform(-90, new XPoint(0, 0));
            DrawStringLeft(fontsize3, false, XbrushRed, "Sprachschallpegel in dB", -770, 85);
            DrawStringLeft(fontsize3, false, XbrushRed, "Sprachschallpegel in dB", -770, 521);

            // In the rotated system, 220 and 656 are horizontal positions inside each speech
            // chart, near its sub-scale column.
            DrawStringLeft(fontsize3, false, XbrushRed, "Hörverlust (dB)", -920, 220);
            DrawStringLeft(fontsize3, false, XbrushRed, "Hörverlust (dB)", -920, 656);
            Xg.Restore(savedState);

            // These white boxes under the speech charts receive the discrimination-loss values
            // drawn at the end of this method.
            DrawRect(XbrushWhite, 719, 929, 71, 22);
            DrawRect(XbrushWhite, 282, 929, 71, 22);

            DrawStringLeft(fontsize3, true, XbrushRed, "Verständlichkeit in %", 555 - 3, 622 + 0);

            DrawStringLeft(fontsize3, true, XbrushRed, "Diskriminationsverlust in %", 555 - 3, 646 + 291);

            // The impedance table, 143 by 201, sits in the middle column; its first row holds the
            // R, probe-ear and L headings.
            DrawRect(XbrushWhite, 373, 647, 143, 201);
            DrawRect(XpenRectangleRed, 373, 647, 143, 201);
            DrawStringCenterRect(fontsize3, true, XbrushRed, "Impedanz", 373, 611, 143, 29);

            DrawRect(XbrushWhite, 374 + 67 + 1, 848, 4, 42);

            DrawRect(REDPen, 373, 647, 48, 27);
            DrawStringCenterRect(fontsize3, false, XbrushRed, "R", 373, 647, 48, 27);

            DrawRect(REDPen, 421, 647, 47, 27);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "Sondenohr", 370 + 51, 647, 47, 27);

            DrawRect(REDPen, 468, 647, 48, 27);
            DrawStringCenterRect(fontsize3, false, XbrushRed, "L", 370 + 98, 647, 48, 27);

            // In the second row, the outer cells take the right and left pressure values on either
            // side of the "MO-Druck" label; DrawData centres impedance entry 0 in them.
            DrawRect(REDPen, 373, 674, 48, 29);
            DrawRect(REDPen, 421, 674, 47, 29);
            DrawRect(REDPen, 468, 674, 48, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "MO-Druck", 421, 676, 47, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "mm H2O", 421, 686, 47, 14.5F);

            // The third row splits each outer column into two halves, dB HL and dB SL. 48 / 2 is
            // integer division and gives exactly 24.
            DrawRect(REDPen, 373, 703, 48 / 2, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "dB", 373, 705, 24, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "HL", 373, 715, 24, 14.5F);

            DrawRect(REDPen, 373 + 48 / 2, 703, 48 / 2, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "dB", 397, 705, 24, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "SL", 397, 715, 24, 14.5F);

            DrawRect(REDPen, 421, 703, 47, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "Stapedius-", 421, 705, 47, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "Reflex", 421, 715, 47, 14.5F);

            DrawRect(REDPen, 468, 703, 48 / 2, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "dB", 468, 705, 24, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "HL", 468, 715, 24, 14.5F);

            DrawRect(REDPen, 468 + 48 / 2, 703, 48 / 2, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "dB", 492, 705, 24, 14.5F);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "SL", 492, 715, 24, 14.5F);

            // Four frequency rows, each 29 high, start at 732, 761, 790 and 819 with two halves
            // per side; DrawData fills only the left half on each side, the dB HL one.
            DrawRect(REDPen, 373, 732, 48 / 2, 29);
            DrawRect(REDPen, 373 + 48 / 2, 732, 48 / 2, 29);
            DrawRect(REDPen, 421, 732, 47, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "0,5 kHz", 421, 732, 47, 29);
            DrawRect(REDPen, 468, 732, 48 / 2, 29);
            DrawRect(REDPen, 468 + 48 / 2, 732, 48 / 2, 29);

            DrawRect(REDPen, 373, 761, 48 / 2, 29);
            DrawRect(REDPen, 373 + 48 / 2, 761, 48 / 2, 29);
            DrawRect(REDPen, 421, 761, 47, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "1 kHz", 421, 761, 47, 29);
            DrawRect(REDPen, 468, 761, 48 / 2, 29);
            DrawRect(REDPen, 468 + 48 / 2, 761, 48 / 2, 29);

            DrawRect(REDPen, 373, 790, 48 / 2, 29);
            DrawRect(REDPen, 373 + 48 / 2, 790, 48 / 2, 29);
            DrawRect(REDPen, 421, 790, 47, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "2 kHz", 421, 790, 47, 29);
            DrawRect(REDPen, 468, 790, 48 / 2, 29);
            DrawRect(REDPen, 468 + 48 / 2, 790, 48 / 2, 29);

            DrawRect(REDPen, 373, 819, 48 / 2, 29);
            DrawRect(REDPen, 373 + 48 / 2, 819, 48 / 2, 29);
            DrawRect(REDPen, 421, 819, 47, 29);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "4 kHz", 421, 819, 47, 29);
            DrawRect(REDPen, 468, 819, 48 / 2, 29);
            DrawRect(REDPen, 468 + 48 / 2, 819, 48 / 2, 29);

            // The speech-number table is 143 by 62, with two rows 31 high whose labels sit in the
            // middle column.
            DrawRect(XbrushWhite, 373, 890, 143, 62);
            DrawRect(XpenRectangleRed, 373, 890, 143, 62);
            DrawRect(REDPen, 373, 890, 48, 31);
            DrawRect(REDPen, 421, 890, 47, 31);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "Fl. Spr.", 421, 892, 47, 15);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "(Zahlen)", 421, 902, 47, 15);

            DrawRect(REDPen, 468, 890, 48, 31);
            DrawRect(REDPen, 373, 890 + 31, 48, 31);
            DrawRect(REDPen, 421, 890 + 31, 47, 31);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "Um. Spr.", 421, 923, 47, 15);
            DrawStringCenterRect(fontsize6, false, XbrushRed, "(Zahlen)", 421, 933, 47, 15);
            DrawRect(REDPen, 468, 890 + 31, 48, 31);

            // 368 + 568 + 32 evaluates to 968, the top of the diagnosis row.
            DrawStringLeft(fontsize2, true, XbrushRed, "Diagnose", 75, 368 + 568 + 32);

            // Two white bands for the diagnosis text, matching the widths DrawData wraps it to:
            // 456 units after the label, then 528 from the margin.
            DrawRect(XbrushWhite, 149, 368 + 568 + 32 - 2, 456, 25);
            DrawRect(XbrushWhite, 77, 991, 528, 25);
            DrawLine(REDPen, 149, 991, 149 + 457, 991);
            DrawLine(REDPen, 77, 991 + 25, 77 + 529, 991 + 25);

            // The stamp box is 181 by 124; the logo area passed to DrawImage lies 3 units inside
            // it on every side, 175 by 118.
            DrawRect(XbrushWhite, 77 + 552, 1016, 181, 124);
            DrawRect(XpenRectangleRed, 77 + 552, 1016, 181, 124);

            if (logo != null)
            {
                DrawImage(logo, 632, 1019, 175, 118);
            }
            DrawStringLeft(fontsize5, false, XbrushRed, "Vertragsarztstempel / Unterschrift des Arztes", 77 + 559, 1130);
            DrawStringRight(fontsize5, false, XbrushRed, "Muster 15 (7.2008)", 810, 1146, 0);

            // This row's three boxes sit at x 271, 358 and 513, and their labels end 5 units to
            // their left.
            DrawStringLeft(fontsize3, true, XbrushRed, "Hörhilfe ist notwendig", 75, 1026);
            DrawStringRight(fontsize3, false, XbrushRed, "rechts", 271, 1026, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "links", 358, 1026, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "beiderseits", 513, 1026, 5);

            DrawRect(XbrushWhite, 271, 1026 - 10, 24, 24);
            DrawRect(XpenRectangleRed, 271, 1026 - 10, 24, 24);
            DrawRect(XbrushWhite, 358, 1026 - 10, 24, 24);
            DrawRect(XpenRectangleRed, 358, 1026 - 10, 24, 24);
            DrawRect(XbrushWhite, 513, 1026 - 10, 24, 24);
            DrawRect(XpenRectangleRed, 513, 1026 - 10, 24, 24);

            DrawStringLeft(fontsize3, true, XbrushRed, "Tinnitusmasker / Tinnitusinstrument notwendig", 1 * 58 + 17, 1050);

            // Each tinnitus value box is 32 by 24, white with only an underline. DrawData centres
            // the values in the same rectangles moved 4 units down.
            DrawStringRight(fontsize3, true, XbrushRed, "rechts", 115, 1078, 5);
            DrawStringLeft(fontsize3, false, XbrushRed, "kHz", 152, 1078 + 3);
            DrawStringRight(fontsize3, false, XbrushRed, "verdeckbar dB", 271, 1078, 5);
            DrawStringRight(fontsize3, true, XbrushRed, "links", 358, 1078, 5);
            DrawStringLeft(fontsize3, false, XbrushRed, "kHz", 395, 1078 + 3);
            DrawStringRight(fontsize3, false, XbrushRed, "verdeckbar dB", 513, 1078, 5);
            DrawRect(XbrushWhite, 115, 1067, 32, 24);
            DrawLine(REDPen, 115, 1067 + 24, 115 + 32, 1067 + 24);
            DrawRect(XbrushWhite, 271, 1067, 32, 24);
            DrawLine(REDPen, 271, 1067 + 24, 271 + 32, 1067 + 24);
            DrawRect(XbrushWhite, 358, 1067, 32, 24);
            DrawLine(REDPen, 358, 1067 + 24, 358 + 32, 1067 + 24);
            DrawRect(XbrushWhite, 513, 1067, 32, 24);
            DrawLine(REDPen, 513, 1067 + 24, 513 + 32, 1067 + 24);

            // The heading sits between the two label lines of the options, which are at 1100 and
            // 1112.
            DrawStringLeft(fontsize3, true, XbrushRed, "Die Schwerhörigkeit ist Folge von", 75, 1109);
            DrawStringRight(fontsize3, false, XbrushRed, "Unfall,", 358, 1100, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "Unfallfolgen", 358, 1112, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "Versorgungs-", 513, 1100, 5);
            DrawStringRight(fontsize3, false, XbrushRed, "leiden (BVG)", 513, 1112, 5);

            // The boxes for the two causes; DrawData places its crosses at x 360 and 515, 2 units
            // inside them.
            DrawRect(XbrushWhite, 358, 1100, 24, 24);
            DrawRect(XpenRectangleRed, 358, 1100, 24, 24);
            DrawRect(XbrushWhite, 513, 1100, 24, 24);
            DrawRect(XpenRectangleRed, 513, 1100, 24, 24);

            DrawStringLeft(fontsize3, false, XbrushRed, "Die audiometrischen Untersuchungen wurden von mir bzw. unter meiner Verantwortung vorgenommen", 75, 1130);

            // The impedance session is stored in a field because DrawData reads it there instead
            // of taking it as a parameter.
            impedance = imp;
            // The data is drawn after the whole form, so it lies on top of the white boxes and is
            // not covered by them.
            DrawData(XbrushRed, XpenRectangleRed);
            // The hearing charts are painted last, over the grid. The extra 10 units of width let
            // points at the right edge of the chart still be drawn.
            if (aud != null)
            {
                // The same session object is painted twice: with the flag true for the chart at x
                // 118 and false for the chart at 555, matching the R and L letters drawn in them.
                aud.PaintX(Xg, new RectangleF(118, 323, 1 * 235 + 10, 275), aud.Session, true, pdfScale);
                aud.PaintX(Xg, new RectangleF(555, 323, 1 * 235 + 10, 275), aud.Session, false, pdfScale);
            }
            if (speech != null)
            {
                // Both speech rectangles match the drawn 235 by 282 chart boxes exactly.
                speech.PaintX(Xg, new RectangleF(555, 646, 1 * 235, 282), speech.Session, false, pdfScale);
                speech.PaintX(Xg, new RectangleF(118, 646, 1 * 235, 282), speech.Session, true, pdfScale);

                // The first entry of each side holds the discrimination loss, shown in the white
                // box below that side's speech chart.
                var leftdata = speech.GetData(speech.Session, false);
                var rightdata = speech.GetData(speech.Session, true);
                // The box at 719 lies under the left-ear chart and the one at 282 under the
                // right-ear chart; an empty first entry leaves its box blank.
                if (leftdata[0] != "") DrawStringCenterRect(fontsize2, false, System.Drawing.Color.Black, leftdata[0], 719, 929, 71, 22);
                if (rightdata[0] != "") DrawStringCenterRect(fontsize2, false, System.Drawing.Color.Black, rightdata[0], 282, 929, 71, 22);
            }
        }

        /// <summary>
        /// Draws the second page with the cost estimate and confirmation sections. It uses the same
        /// 826-wide grid and scaling as page one, but has no data fields to fill.
        /// </summary>
        public void PrintPDFPage2(PdfPage page)
        {
            // Page two sets its own scale and graphics and reads nothing drawn or stored for page
            // one, so it can be printed on its own.
            pdfScale = (float)page.Width.Point / 826;

            Xg = XGraphics.FromPdfPage(page);

            // Page two uses no fontmul. At pdfScale 0.72, fontsize1 is about 10.8 points and
            // fontsize2 about 8.1.
            float fontsize1 = pdfScale * 15;
            float fontsize2 = pdfScale * 11.25F;

            Xg.SmoothingMode = XSmoothingMode.HighQuality;

            XPen XWhitePen = new XPen(XColor.FromArgb(0, 255, 255, 255), 0.5);
            // REDPen draws all dividers and answer lines on this page.
            XPen REDPen = new XPen(XelementeColorRed, 0.5);

            // Hintergrund
            DrawRect(XpenRectangleRed, 0, 0, 826, 1169);
            // The same inset background as on page one.
            DrawRect(Xinnerbrush, 8, 8, 811, 1154);
            //Wichtiger Hinweis für den Versicherten
            DrawRect(XbrushWhite, 16, 16, 731, 58);
            DrawRect(XpenRectangleRed, 16, 16, 731, 58);

            DrawStringLeft(fontsize1, true, XbrushRed, "Wichtiger Hinweis für den Versicherten", 22, 25);
            DrawStringLeft(fontsize2, false, XbrushRed, "Die Krankenkassen übernehmen die Kosten für die Hörgeräte/Tinnitusmasker/Tinnitusinstrumente bis zu einem Festbetrag", 22, 49);

            //Kostenvoranschlag des Hörgeräteakustikers
            DrawRect(XbrushWhite, 16, 86, 731, 464);
            DrawRect(XpenRectangleRed, 16, 86, 731, 464);

            DrawStringLeft(fontsize1, true, XbrushRed, "Kostenvoranschlag des Hörgeräteakustikers", 22, 95);
            DrawStringLeft(fontsize2, false, XbrushRed, "Hörvermögen über Lautsprecher (65 dB bei 1 m Abstand ohne Hörgerät)", 22, 119);

            // Three result rows, each with an 89-unit answer line from x 122 followed by its unit
            // text at 213.
            DrawStringLeft(fontsize2, false, XbrushRed, "a) mit Einsilbern", 22, 143);
            DrawStringLeft(fontsize2, false, XbrushRed, "b) mit Mehrsilbern", 22, 166);
            DrawStringLeft(fontsize2, false, XbrushRed, "c) mit Sätzen", 22, 190);

            DrawLine(REDPen, 122, 150, 122 + 89, 150);
            DrawLine(REDPen, 122, 174, 122 + 89, 174);
            DrawLine(REDPen, 122, 197, 122 + 89, 197);

            DrawStringLeft(fontsize2, false, XbrushRed, "% oder", 122 + 91, 143);
            DrawStringLeft(fontsize2, false, XbrushRed, "% (entsprechend DIN 45621) oder", 122 + 91, 166);
            DrawStringLeft(fontsize2, false, XbrushRed, "% (Marburger Satztest nach Niemeyer)", 122 + 91, 190);

            // 1 × 119 + 95 evaluates to 214.
            DrawStringLeft(fontsize2, true, XbrushRed, "Vergleich verschiedener Hörgeräte über Lautsprecher", 22, 1 * 119 + 95);
            // The note in brackets is placed after the measured width of the bold heading, so it
            // follows the heading whatever font is used.
            XSize headingSize = MeasureString("Vergleich verschiedener Hörgeräte über Lautsprecher", true, fontsize2);
            DrawStringLeft(fontsize2, false, XbrushRed, "(65 dB bei 1 m Abstand)", 22 + (float)headingSize.Width + 85, 1 * 119 + 95);

            // Six rules frame a header band from 232 to 265 and four table rows, A to D, each
            // about 26 high.
            DrawLine(REDPen, 16, 232, 16 + 731, 232);
            DrawLine(REDPen, 16, 265, 16 + 731, 265);
            DrawLine(REDPen, 16, 291, 16 + 731, 291);
            DrawLine(REDPen, 16, 316, 16 + 731, 316);
            DrawLine(REDPen, 16, 342, 16 + 731, 342);
            DrawLine(REDPen, 16, 368, 16 + 731, 368);

            // Column dividers sit at 55, 114, 173, 232, 391 and 588. The two at 114 and 173 start
            // at 251, so the "Nr. der Gruppe" heading spans the three group columns above them.
            DrawLine(REDPen, 16 + 39, 232, 16 + 39, 232 + 368 - 232);
            DrawLine(REDPen, 16 + 98, 251, 16 + 98, 368);
            DrawLine(REDPen, 16 + 157, 251, 16 + 157, 368);
            DrawLine(REDPen, 16 + 216, 232, 16 + 216, 368);
            DrawLine(REDPen, 16 + 375, 232, 16 + 375, 368);
            DrawLine(REDPen, 16 + 572, 232, 16 + 572, 368);

            // The nine dividers spaced 19.7 units apart split each position-number field into ten
            // cells, repeated for every row.
            for (int i = 0; i < 9; i++)
            {
                // The dividers fill only the lower part of each row, from 275, 299, 325 and 352
                // down to that row's bottom line.
                DrawLine(REDPen, 16 + 395 + i * 19.7F, 232 + 43, 16 + 395 + i * 19.7F, 232 + 59);
                DrawLine(REDPen, 16 + 395 + i * 19.7F, 299, 16 + 395 + i * 19.7F, 316);
                DrawLine(REDPen, 16 + 395 + i * 19.7F, 325, 16 + 395 + i * 19.7F, 342);
                DrawLine(REDPen, 16 + 395 + i * 19.7F, 352, 16 + 395 + i * 19.7F, 368);
            }

            DrawStringLeft(fontsize2, false, XbrushRed, "Nr. der Gruppe", 58, 234);
            DrawStringLeft(fontsize2, false, XbrushRed, "Zahlen", 58, 252);
            DrawStringLeft(fontsize2, false, XbrushRed, "Wörter", 117, 252);
            DrawStringLeft(fontsize2, false, XbrushRed, "Sätze", 176, 252);

            DrawStringLeft(fontsize2, false, XbrushRed, "Fabrikat Typ", 237, 233 + 10);
            DrawStringLeft(fontsize2, false, XbrushRed, "Hilfsmittelpositionsnummer", 395, 233 + 10);
            DrawStringLeft(fontsize2, false, XbrushRed, "Verstanden", 576 + 17, 233 + 10);

            // The row letters are centred in the first column, which is 39 wide since the width
            // expression reduces to 39.
            DrawStringCenterRect(fontsize1, true, XbrushRed, "A", 16, 265, 16 + 39 - 16, 26);
            DrawStringCenterRect(fontsize1, true, XbrushRed, "B", 16, 291, 16 + 39 - 16, 26);
            DrawStringCenterRect(fontsize1, true, XbrushRed, "C", 16, 316, 16 + 39 - 16, 26);
            DrawStringCenterRect(fontsize1, true, XbrushRed, "D", 16, 342, 16 + 39 - 16, 26);

            DrawStringLeft(fontsize2, false, XbrushRed, "Nach den durchgeführten Hörproben schlage ich unter Berücksichtigung der Wirtschaftlichkeit folgende Versorgung vor", 16 + 7, 368 + 6);

            //Gerät
            DrawStringLeft(fontsize2, false, XbrushRed, "Gerät", 22, 368 + 42);
            DrawStringLeft(fontsize2, false, XbrushRed, "Positionsnummer", 16 + 466 + 5, 368 + 42);
            // Answer lines for the device and its position number.
            DrawLine(REDPen, 96, 418, 481, 418);
            DrawLine(REDPen, 583, 418, 747, 418);

            // Each section repeats the same pattern: a date box 161 by 47 at x 311 and a stamp box
            // that starts at 472 and reaches the right edge at 747.
            DrawRect(XpenRectangleRed, 472, 450, 275, 100);
            DrawRect(XpenRectangleRed, 311, 503, 161, 47);

            // Lines for the reason text and for the total price.
            DrawLine(REDPen, 96, 450, 472, 450);
            DrawLine(REDPen, 96, 483, 472, 483);
            DrawLine(REDPen, 96, 541, 202, 541);

            DrawStringLeft(fontsize2, false, XbrushRed, "Begründung", 22, 441);
            DrawStringLeft(fontsize2, false, XbrushRed, "Gesamtpreis", 22, 531);
            DrawStringLeft(fontsize2, false, XbrushRed, "Euro", 204, 531);

            DrawStringLeft(fontsize2, false, XbrushRed, "Ausgestellt am", 314, 507);

            DrawStringLeft(fontsize2, false, XbrushRed, "Stempel und Unterschrift", 475, 453);

            //Kostenvoranschlag für Tinnitusmaker
            DrawRect(XbrushWhite, 16, 563, 731, 102);
            DrawRect(XpenRectangleRed, 16, 563, 731, 102);
            DrawStringLeft(fontsize1, true, XbrushRed, "Kostenvoranschlag für", 22, 574);
            DrawStringLeft(fontsize2, false, XbrushRed, "Tinnitusmasker", 22, 616);
            DrawStringLeft(fontsize2, false, XbrushRed, "Tinnitusinstrument", 22 + 128, 616);
            DrawStringLeft(fontsize2, false, XbrushRed, "Gesamtpreis", 22, 645);
            DrawStringLeft(fontsize2, false, XbrushRed, "Euro", 204, 645);

            DrawRect(XpenRectangleRed, 311, 618, 161, 47);
            DrawRect(XpenRectangleRed, 472, 563, 275, 102);

            // Checkboxes placed after the masker and instrument labels, 24 units square.
            DrawRect(XpenRectangleRed, 108, 603, 24, 24);
            DrawRect(XpenRectangleRed, 252, 603, 24, 24);

            DrawLine(REDPen, 96, 655, 202, 655);
            DrawStringLeft(fontsize2, false, XbrushRed, "Ausgestellt am", 314, 621);

            DrawStringLeft(fontsize2, false, XbrushRed, "Stempel und Unterschrift", 475, 566);

            //Ärztliche Bescheinigung
            DrawRect(XbrushWhite, 16, 677, 731, 137);
            DrawRect(XpenRectangleRed, 16, 677, 731, 137);

            // Checkboxes for the two confirmation statements, whose texts start 30 units to the
            // right, at x 53.
            DrawRect(XpenRectangleRed, 23, 716, 24, 24);
            DrawRect(XpenRectangleRed, 23, 771, 24, 24);
            DrawRect(XpenRectangleRed, 311, 767, 161, 47);
            DrawRect(XpenRectangleRed, 472, 677, 275, 137);

            DrawStringLeft(fontsize1, true, XbrushRed, "Ärztliche Bescheinigung", 22, 686);
            DrawStringLeft(fontsize2, false, XbrushRed, "Ausgestellt am", 314, 771);
            DrawStringLeft(fontsize2, false, XbrushRed, "Vertragsarztstempel/Unterschrift des Arztes", 475, 798);

            DrawStringLeft(fontsize2, false, XbrushRed, "Ich habe mich davon überzeugt, dass durch", 23 + 30, 714);
            DrawStringLeft(fontsize2, false, XbrushRed, "die vorgeschlagene Hörhilfe eine ausreichende", 23 + 30, 726);
            DrawStringLeft(fontsize2, false, XbrushRed, "Hörverbesserung erzielt wird.", 23 + 30, 738);

            DrawStringLeft(fontsize2, false, XbrushRed, "Das vorgeschlagene Gerät ist zweckmäßig", 23 + 30, 750);
            DrawStringLeft(fontsize2, false, XbrushRed, "Ich habe mich davon überzeugt, dass", 23 + 30, 769);
            DrawStringLeft(fontsize2, false, XbrushRed, "der Tinnitusmasker / das Tinnitusinstrument", 23 + 30, 781);

            //Leistung der Krankenkasse
            DrawRect(XbrushWhite, 16, 827, 731, 101);
            DrawRect(XpenRectangleRed, 16, 827, 731, 101);

            // Answer line for the amount the insurer takes on, followed by "Euro" at 268.
            DrawLine(REDPen, 179, 882, 264, 882);

            DrawRect(XpenRectangleRed, 472, 827, 275, 101);
            DrawRect(XpenRectangleRed, 311, 881, 161, 47);

            DrawStringLeft(fontsize1, true, XbrushRed, "Leistung der Krankenkasse", 22, 838);
            DrawStringLeft(fontsize2, false, XbrushRed, "Die Krankenkasse übernimmt", 22, 873);
            DrawStringLeft(fontsize2, false, XbrushRed, "Euro", 268, 873);

            DrawStringLeft(fontsize2, false, XbrushRed, "Ausgestellt am", 314, 885);
            DrawStringLeft(fontsize2, false, XbrushRed, "Stempel und Unterschrift", 475, 830);

            DrawStringLeft(fontsize2, true, XbrushRed, "Die Zahlung erfolgt nur auf Grund einer Rechnung", 22, 908);

            //Empfangsbestätigung
            DrawRect(XbrushWhite, 16, 941, 731, 102);
            DrawRect(XpenRectangleRed, 16, 941, 731, 102);

            DrawLine(REDPen, 118, 996, 225, 996);

            DrawRect(XpenRectangleRed, 472, 941, 275, 102);

            // Checkboxes for the two kinds of device received; their labels are right-aligned to
            // end 5 units to their left.
            DrawRect(XpenRectangleRed, 431, 971, 24, 24);

            DrawRect(XpenRectangleRed, 431, 1008, 24, 24);

            DrawStringLeft(fontsize1, true, XbrushRed, "Empfangsbestätigung", 22, 950);
            DrawStringLeft(fontsize2, false, XbrushRed, "Ich bestätige, am", 22, 988);
            DrawStringRight(fontsize2, false, XbrushRed, "die verordnete Hörhilfe", 431, 981, 5);
            DrawStringLeft(fontsize2, false, XbrushRed, "erhalten zu haben", 22, 1011);
            DrawStringRight(fontsize2, false, XbrushRed, "den verordneten Tinnitusmasker /", 431, 1006, 5);
            DrawStringRight(fontsize2, false, XbrushRed, "das verordnete Tinnitusinstrument", 431, 1017, 5);
            DrawStringLeft(fontsize2, false, XbrushRed, "Unterschrift des Empfängers", 475, 944);

            //Für interne Vermerke
            DrawRect(XbrushWhite, 16, 1055, 731, 98);
            DrawRect(XpenRectangleRed, 16, 1055, 731, 98);

            // The box below this heading is left empty.
            DrawStringLeft(fontsize1, true, XbrushRed, "Raum für interne Vermerke der Krankenkasse", 22, 1064);
        }

        /// <summary>
        /// Draws the entered patient data in black on top of the printed form. The brush and pen
        /// arguments are replaced at once, so the data colour is always black whatever colour mode
        /// was chosen.
        /// </summary>
        private void DrawData(XBrush brush, XPen pen)
        {
            pen = new XPen(XColors.Black);
            // Crosses are drawn thicker than the form lines so a marked box stands out from its
            // frame.
            XPen crossPen = new XPen(XColors.Black, 1.5);
            brush = new XSolidBrush(XColors.Black);
            // Layout-unit offsets that DrawStringInRect adds, so each header value starts 4 units
            // to the right of and below its anchor.
            int yOffset = 4;
            int xOffset = 4;
            float fontmul = 1.25F;
            // The same formula as page one's fontsize2; at pdfScale 0.72 it gives about 9 points.
            float fontsize1 = pdfScale * 10F * fontmul;

            //Krankenkasse bzw. Kostenträger
            if (this.Krankenkasse != null && this.Krankenkasse != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Krankenkasse, 35, 35, xOffset, yOffset);
            //Name, Vorname des Versicherten
            if (this.NameLine1 != null && this.NameLine1 != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, NameLine1, 35, 72, xOffset, yOffset);
            // The name lines are 20 units apart, from 72 down to 112, inside the name band of the
            // header.
            if (this.NameLine2 != null && this.NameLine2 != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, NameLine2, 35, 72 + 20, xOffset, yOffset);
            if (this.NameLine3 != null && this.NameLine3 != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, NameLine3, 35, 72 + 40, xOffset, yOffset);

            //geb. am
            if (geb_am != null && geb_am != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, geb_am, 280, 72 + 20, 0, yOffset);
            //Kassen-Nr.
            if (Kassen_Nr != null && Kassen_Nr != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Kassen_Nr, 35, 150, xOffset, yOffset);
            //Versicherten-Nr.
            if (Versicherten_Nr != null && Versicherten_Nr != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Versicherten_Nr, 122, 150, xOffset, yOffset);
            //Status
            if (Status != null && Status != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Status, 256, 150, xOffset, yOffset);
            //Betriebsstätten-Nr.
            if (Betriebsstatten_Nr != null && Betriebsstatten_Nr != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Betriebsstatten_Nr, 35, 183, xOffset, yOffset);
            //Arzt-Nr.
            if (Arzt_Nr != null && Arzt_Nr != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Arzt_Nr, 122 + 24, 183, xOffset, yOffset);
            //Datum
            if (Datum != null && Datum != "")
                DrawStringInRect(fontsize1, false, System.Drawing.Color.Black, Datum, 256, 183, xOffset, yOffset);

            //Ik_Leistungserbringers
            if (Ik_Leistungserbringers != null && Ik_Leistungserbringers != "")
            {
                // Draws one character per cell, with up to 9 cells; any characters past the ninth
                // are not printed.
                for (int i = 0; i < 9; i++)
                {
                    // The cells start at 373.5, half a unit left of the field edge, so i = 0
                    // covers 373.5 to 387.9 and ends at the first divider at 388.
                    if (Ik_Leistungserbringers.Length > i)
                    {
                        // The cell pitch 14.44444 matches the divider spacing drawn in
                        // PrintPDFPage1, so each character is centred between two lines.
                        DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, Ik_Leistungserbringers[i].ToString(), 373.5F + i * 14.44444F, 39, 14.44444F, 20);
                    }
                }
            }

            //Rechnungsnummer
            if (Rechnungsnummer != null && Rechnungsnummer != "")
            {
                // Up to 14 characters fit the Rechnungsnummer cells; any characters past them are
                // not printed.
                for (int i = 0; i < 14; i++)
                {
                    if (Rechnungsnummer.Length > i)
                    {
                        // The last cell, i = 13, spans about 561.1 to 575.5 and ends at the
                        // field's right edge at 575.
                        DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, Rechnungsnummer[i].ToString(), 373.5F + i * 14.42857F, 73, 14.42857F, 20);
                    }
                }
            }

            //Belegnummer
            if (Belegnummer != null && Belegnummer != "")
            {
                // Up to 10 characters fit the Belegnummer cells; any characters past them are not
                // printed.
                for (int i = 0; i < 10; i++)
                {
                    // The cells start at 589.5, half a unit before the field at 590, and step by
                    // 14.5 to match its dividers.
                    if (Belegnummer.Length > i)
                        DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, Belegnummer[i].ToString(), 589.5F + i * 14.5F, 73, 14.5F, 20);
                }
            }

            //Der Anspruchsberechtigte war schon Träger eines Gerätes
            if (TragerEninesGeratesJa)
            {
                // The cross box is 20 wide inside a 24-wide printed box and offset by 2, leaving a
                // 2-unit margin on each side.
                RectangleF rect = new RectangleF(374 + 323, 104, 20, 20);
                // A cross is the two diagonals of the same 20-unit square, drawn corner to corner.
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (TragerEninesGeratesNein)
            {
                // 767 lies 2 units inside the nein box at 765.
                RectangleF rect = new RectangleF(770 - 3, 104, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            //Falls ja, warum entspricht das bisher getragene Gerät nicht mehr den Anforderungen?
            if (BlaBlaAnforderungen != null && BlaBlaAnforderungen != "")
            {
                // Both widths are passed already scaled, because they are compared with
                // MeasureString results taken on the scaled graphics.
                string[] textLines = SplitTextIntoLines(416 * pdfScale, 416 * pdfScale, BlaBlaAnforderungen, fontsize1);
                // The box overload of DrawStringLeft centres each line vertically in its 25-unit
                // band, and an empty second line is skipped there.
                DrawStringLeft(fontsize1, false, System.Drawing.Color.Black, textLines[0], 374, 155, 416, 25);
                DrawStringLeft(fontsize1, false, System.Drawing.Color.Black, textLines[1], 374, 155 + 25, 416, 25);
            }

            // The right-ear crosses use x 149, 251 and 330, each 2 units inside the boxes at 147,
            // 249 and 328; y 232 is the Gehörgang row and 256 the Trommelfell row.
            if (RechtsGehorgangEng)
            {
                RectangleF rect = new RectangleF(149 + 181, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (RechtsGehorgangNormal)
            {
                RectangleF rect = new RectangleF(149, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (RechtsGehorgangOperativErweitert)
            {
                RectangleF rect = new RectangleF(149 + 102, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (RechtsTrommelfellDurchlochert)
            {
                RectangleF rect = new RectangleF(149 + 102, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (RechtsTrommelfellFeucht)
            {
                RectangleF rect = new RectangleF(149 + 181, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (RechtsTrommelfellIntakt)
            {
                RectangleF rect = new RectangleF(149, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            // The left-ear crosses add 437 to each x, matching the shifted left-ear boxes.
            if (LinksGehorgangEng)
            {
                RectangleF rect = new RectangleF(149 + 437 + 181, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (LinksGehorgangNormal)
            {
                RectangleF rect = new RectangleF(149 + 437, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (LinksGehorgangOperativErweitert)
            {
                RectangleF rect = new RectangleF(149 + 102 + 437, 232, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (LinksTrommelfellDurchlochert)
            {
                RectangleF rect = new RectangleF(149 + 102 + 437, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (LinksTrommelfellFeucht)
            {
                RectangleF rect = new RectangleF(149 + 181 + 437, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (LinksTrommelfellIntakt)
            {
                RectangleF rect = new RectangleF(149 + 437, 256, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            // The Weber choice is marked by an ellipse around the label cell rather than a cross;
            // each ellipse sits 2 units inside its cell.
            if (WeberR == true)
                DrawCirkel(System.Drawing.Color.Black, 1.5F, 375, 309, 38, 16);
            // The med. ellipse spans 417 to 471, inside the cell that runs from 415 to 473.
            if (WeberMed == true)
                DrawCirkel(System.Drawing.Color.Black, 1.5F, 417, 309, 54, 16);
            if (WeberL == true)
                DrawCirkel(System.Drawing.Color.Black, 1.5F, 475, 309, 39, 16);

            // The crosses for the three Hörhilfe boxes at 513, 358 and 271 sit 2 units inside
            // them, at y 1018.
            if (HorhilfeBeiderseits)
            {
                RectangleF rect = new RectangleF(515, 1026 - 8, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (HorhilfeLinks)
            {
                RectangleF rect = new RectangleF(360, 1026 - 8, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (HorhilfeRechts)
            {
                RectangleF rect = new RectangleF(273, 1026 - 8, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            // The cause crosses sit 2 units inside their boxes, at y 1102.
            if (FolgeUnfall)
            {
                RectangleF rect = new RectangleF(360, 1100 + 2, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            if (FolgeVersorgungsleiden)
            {
                RectangleF rect = new RectangleF(515, 1100 + 2, 20, 20);
                DrawLine(crossPen, rect.Left, rect.Top, rect.Right, rect.Bottom);
                DrawLine(crossPen, rect.Right, rect.Top, rect.Left, rect.Bottom);
            }

            // The left-ear values go to the boxes at 358 and 513 and the right-ear values to 115
            // and 271, matching the labels printed on page one.
            if (TinnitusLinksDB != null && TinnitusLinksDB != "")
                DrawStringCenterRect(fontsize1, false, Color.Black, TinnitusLinksDB, 513, 1071, 32, 24);

            // Each value uses its box's rectangle moved 4 units down, so it sits closer to the
            // underline.
            if (TinnitusLinksKhz != null && TinnitusLinksKhz != "")
                DrawStringCenterRect(fontsize1, false, Color.Black, TinnitusLinksKhz, 358, 1071, 32, 24);

            if (TinnitusRechtsDB != null && TinnitusRechtsDB != "")
                DrawStringCenterRect(fontsize1, false, Color.Black, TinnitusRechtsDB, 115 + 156, 1071, 32, 24);

            if (TinnitusRechtsKhz != null && TinnitusRechtsKhz != "")
                DrawStringCenterRect(fontsize1, false, Color.Black, TinnitusRechtsKhz, 115, 1071, 32, 24);

            //Diagnose
            if (this.Diagnose != null && this.Diagnose != "")
            {
                // The first diagnosis line starts after the "Diagnose" label and is 456 wide; the
                // second line spans the full 528 width from the left margin.
                string[] textLines = SplitTextIntoLines(456 * pdfScale, 528 * pdfScale, Diagnose, fontsize1);

                // Each line is centred vertically in its 25-unit white band; the first band starts
                // at 966 and the second at 991.
                DrawStringLeft(fontsize1, false, System.Drawing.Color.Black, textLines[0], 149, 966, 456, 25);
                DrawStringLeft(fontsize1, false, System.Drawing.Color.Black, textLines[1], 77, 991, 528, 25);
            }

            //Impedanzmessung
            if (impedance != null)
            {
                // Both arrays need at least five entries. Entry 0 goes into the pressure row and
                // entries 1 to 4 into the 0,5, 1, 2 and 4 kHz rows, with right values at x 373 and
                // left values at 468; empty entries are skipped by DrawStringCenterRect.
                var right = impedance.GetData(impedance.Session, true);
                var left = impedance.GetData(impedance.Session, false);

                // Unlike the frequency rows, the pressure value is centred across the full 48-unit
                // cell.
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, right[0], 373, 674, 48, 29);
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, left[0], 468, 674, 48, 29);

                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, right[1], 373, 732, 48 / 2, 29);
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, left[1], 468, 732, 48 / 2, 29);

                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, right[2], 373, 761, 48 / 2, 29);
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, left[2], 468, 761, 48 / 2, 29);

                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, right[3], 373, 790, 48 / 2, 29);
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, left[3], 468, 790, 48 / 2, 29);

                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, right[4], 373, 819, 48 / 2, 29);
                DrawStringCenterRect(fontsize1, false, System.Drawing.Color.Black, left[4], 468, 819, 48 / 2, 29);
            }
        }

        /// <summary>
        /// Splits text into at most two lines that fit the given widths in points. Words that do
        /// not fit on the second line are dropped without notice. Empty input or a single word
        /// wider than both lines gives two empty strings.
        /// </summary>
        private string[] SplitTextIntoLines(float length1, float length2, string data, float fontSize)
        {
            string[] returnValues = new string[2];
            string dataLine1 = "";
            string dataLine2 = "";
            // Only the plain space separates words, so tabs and line breaks stay inside a word and
            // are measured as part of it.
            string[] words = data.Split(' ');

            if (data != "")
            {
                // A regular font is used, matching the regular text that DrawData draws.
                XFont dataFont = new XFont(fontName, fontSize, XFontStyleEx.Regular);
                bool fillingLine1 = true;

                // Example: if " alpha beta" fits the first width but " alpha beta gamma" does not,
                // "gamma" is retried against the second line, giving " alpha beta" and " gamma".
                for (int i = 0; i < words.Count(); i++)
                {
                    // Consecutive spaces produce empty entries from Split; skipping them keeps no
                    // doubled spaces in the output.
                    if (words[i] == "")
                        continue;

                    if (fillingLine1)
                    {
                        // Each line starts with a leading space because the first word is also
                        // joined with " ", so the measured width includes that space.
                        XSize extendedLineSize = Xg.MeasureString(dataLine1 + " " + words[i], dataFont);
                        // The comparison is strict, so a line exactly as wide as the limit is
                        // rejected.
                        if (extendedLineSize.Width < length1)
                            dataLine1 = dataLine1 + " " + words[i];
                        else
                        {
                            // Once the first line is closed it is never reopened, even if a later,
                            // shorter word would still fit there.
                            fillingLine1 = false;
                            // Stepping back one index makes the loop retry the same word against
                            // the second line, so no word is skipped at the switch.
                            i--;
                        }
                    }
                    else
                    {
                        XSize extendedLineSize = Xg.MeasureString(dataLine2 + " " + words[i], dataFont);
                        // The first word that does not fit the second line ends the loop, so all
                        // later words are dropped, even shorter ones.
                        if (!(extendedLineSize.Width < length2))
                            break;
                        dataLine2 = dataLine2 + " " + words[i];
                    }
                }

            }
            // Neither entry is null; a line that received no word stays "", which the drawing
            // helpers skip.
            returnValues[0] = dataLine1;
            returnValues[1] = dataLine2;
            return returnValues;
        }
    }

}
