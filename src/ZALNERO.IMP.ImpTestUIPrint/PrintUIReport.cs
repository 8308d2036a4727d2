/*
 * Turns a report saved in session protocol settings into a printable page element. The session
 * constructor finds report sessions, base64-decodes the saved text and checks it for "<html". HTML
 * is unpacked from MHT into an off-screen WebBrowser, and the thread pumps messages until the page
 * completes or a watchdog gives up. Any other text is kept as XAML. Print rotates the target
 * rectangle, draws a browser snapshot or a cached XAML bitmap, and can add a border. The PrintType
 * setter rotates or toggles the border and saves both through SetData.
 */
using Chilkat;
using SELDAVEX.Common.DatabaseInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.UI;
using ZALNERO.Common.XmlTools;
using ImpCommon.Properties;
using ZALNERO.IMP.ImpTestData.Types.UIReport;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Media;
using System.Xml;
using Control = System.Windows.Forms.Control;
using MessageBox = ZALNERO.Common.UI.MessageBox;
using Timer = System.Windows.Forms.Timer;

namespace ZALNERO.IMP.ImpTestUIPrint
{
    public class PrintUIReport : PrintElementBase, IPrintable, IDisposable
    {
        /// <summary>
        /// These names are the print types built in the constructor, and the PrintType setter
        /// switches on the same values, so both places must agree.
        /// </summary>
        private const string defaultType = "default";
        private const string printBorder = "Border";
        private const string printElementName = "IMPReport";
        private const string rotateText = "Rotate";
        private readonly WebBrowser browser;
        /// <summary>
        /// Set true before the HTML loads and cleared by DocumentCompleted or the watchdog; the
        /// constructor spins on it.
        /// </summary>
        private bool wait;
        private readonly string Xaml;
        private bool CanLoad = true;
        /// <summary>
        /// Bitmap rendered from the XAML, reused while the print size stays the same.
        /// </summary>
        private Image buffer;
        private readonly string ReportText = "";
        /// <summary>
        /// Size the buffer was rendered at, compared on each print to decide whether to render
        /// again.
        /// </summary>
        private int OldHeigth, OldWidth;
        /// <summary>
        /// Chooses between the browser snapshot path and the XAML path in Print.
        /// </summary>
        private readonly bool isHtml;

        /// <summary>
        ///     Constructor when loaded for the designer to rewrite the settings.xml file
        /// </summary>
        public PrintUIReport()
        {
            components = new Container();
            browser = new WebBrowser { ScrollBarsEnabled = false };
            PrintName = printElementName;
            PrintDisplayName = Resources.IMPReport;
            SetPrintTypes = new PageElementTypeCollection(new[]
            {
                new PageElementType(defaultType, Resources.IMPReport, true),
                new PageElementType(rotateText, Resources.Rotate, false),
                new PageElementType(printBorder, Resources.ToggleBorder, false)
            });
            // This assigns base.PrintType directly because the new PrintType setter never stores
            // its value, so the first entry stays the current type.
            base.PrintType = GetPrintTypes[0];
        }

        public PrintUIReport(IEnumerable<ISession> currentSessions)
            : this()
        {
            try
            {
                if (currentSessions == null)
                    return;

                foreach (var session in currentSessions)
                {
                    // Sessions from any other module are skipped, so with several sessions each
                    // matching one passes through the steps below.
                    if (session.ModuleId != ModuleId.UIReport.ToGuid())
                        continue;

                    var doc = new XmlDocument();
                    var ms = new MemoryStream(session.Protocol.Settings);
                    doc.Load(ms);

                    // A session whose settings have no Report node is skipped and changes nothing.
                    var rep = XmlHelper.SelectSingleNode(doc.DocumentElement, "Report");
                    if (rep == null)
                        continue;

                    var encodedReport = rep.InnerText;
                    if (encodedReport != string.Empty)
                        ReportText = encodedReport.Base64Decode();

                    // The ordinal check is case-sensitive, so a report that only contains "<HTML"
                    // takes the XAML path.
                    isHtml = ReportText.IndexOf("<html", StringComparison.Ordinal) >= 0;
                    //If the string is == string.Empty, means there is no data in the xml, so lets warn so.
                    ReportText = ReportText == string.Empty ? Resources.String_NoData : isHtml ? MhtToHtml(ReportText) : ReportText;

                    if (isHtml)
                    {
                        browser.DocumentCompleted += browser_DocumentCompleted;

                        // Ticks every 100 ms and adds 100 to counter. If the page never completes,
                        // wait is cleared after 50 ticks, about 5000 ms. Each tick disables the
                        // timer and re-enables it only while waiting.
                        var loadWatchdog = new Timer { Interval = 100 };
                        var counter = 0;
                        wait = true;
                        loadWatchdog.Tick += (sender, e) =>
                        {
                            loadWatchdog.Enabled = false;
                            counter += loadWatchdog.Interval;
                            if (wait && counter < 5000)
                                loadWatchdog.Enabled = true;
                            else
                            {
                                wait = false;
                            }
                        };
                        // Setting DocumentText starts the load, and its completion is only seen
                        // through the message pump below.
                        browser.DocumentText = ReportText;
                        loadWatchdog.Enabled = true;

                        // The loop sleeps 200 ms and then runs DoEvents. Without DoEvents, neither
                        // DocumentCompleted nor the Forms timer tick would run on this thread, and
                        // wait would never clear.
                        while (wait)
                        {
                            Thread.Sleep(200);
                            System.Windows.Forms.Application.DoEvents();
                        }
                        // Detaching the handler keeps later loads from touching wait.
                        browser.DocumentCompleted -= browser_DocumentCompleted;
                    }
                    else
                        Xaml = ReportText;
                }
            }
            catch
            {
            }
        }

        private void browser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            wait = false;
        }

        /// <summary>
        /// Unpacks an MHT string into a temp folder and reads back the main page. It returns an
        /// empty string if unlocking fails (after an error box) or if unpacking fails.
        /// </summary>
        private static string MhtToHtml(string htmlstring)
        {
            var mht = new Mht();
            if (!mht.UnlockComponent("CHILKAT_MHT_UNLOCK_CODE"))
            {
                MessageBox.Show(Resources.UnlockFailed, "Imp Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
            }

            const string name = "report.htm";
            var path = Path.Combine(Path.GetTempPath(), "ZALNERO", "PW", "AUD");
            DirectoryInfo di;
            try
            {
                // Clears files from an earlier unpack. If delete or create throws an IOException,
                // the path is used as it stands.
                Directory.Delete(path, true);
                di = Directory.CreateDirectory(path);
            }
            catch (IOException)
            {
                di = new DirectoryInfo(path);
            }
            // The main page is written as report.htm in the folder and read back below.
            if (!mht.UnpackMHTString(htmlstring, di.FullName, name, di.FullName))
            {
                return string.Empty;
            }
            string html;
            using (var f = File.OpenText(Path.Combine(di.FullName, name)))
            {
                html = f.ReadToEnd();
                f.Close();
            }
            return html;
        }

        #region IPrintable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// After disposal has run once, later calls return at once.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Nothing is released again once the element has been disposed.
            if (IsDisposed)
                return;

            if (disposing)
                if (components != null)
                    components.Dispose();

            // Only a browser that exists and is not yet disposed gets disposed, and any exception
            // from it is ignored.
            if (browser?.IsDisposed == false)
            {
                try
                {
                    browser.Dispose();
                }
                catch (Exception)
                {
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each type acts as a command rather than being stored. Rotate steps 0, 90, 180, 270 and
        /// back to 0, because 270 + 90 = 360 resets. Border flips the flag.
        /// </summary>
        public new PageElementType PrintType
        {
            get => base.PrintType;
            set
            {
                if (value == null) return;
                var name = value.Name;
                switch (name)
                {
                    case defaultType:
                        break;
                    case rotateText:
                        ElementSettings.Rotation += 90;
                        if (ElementSettings.Rotation >= 360)
                            ElementSettings.Rotation = 0;
                        //Save ControlSettings for future Print
                        SetData();
                        break;
                    case printBorder:
                        ElementSettings.Border = !ElementSettings.Border;
                        //Save ControlSettings for future Print
                        SetData();
                        break;
                }
            }
        }

        /// <summary>
        /// Only PrintMode.Design counts as design mode.
        /// </summary>
        public void Print(Graphics content, IControl controlRef, PrintMode printMode)
        {
            Print(content, controlRef, printMode == PrintMode.Design);
        }

        public void Print(Graphics content, IControl controlRef, bool designMode)
        {
            content.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            content.SmoothingMode = SmoothingMode.AntiAlias;

            // The rectangle is truncated to whole units and passed by ref, so drawing uses it as
            // Shapes.Rotate leaves it.
            var rect = Rectangle.Truncate(controlRef.PrintBounds);
            Shapes.Rotate(content, ref rect, ElementSettings.Rotation);

            Print(content, rect);

            if (ElementSettings.Border)
                DrawBorder(content, rect);
        }

        /// <summary>
        /// The draw point is the browser's location shifted by the rectangle's origin.
        /// </summary>
        protected void Print(Graphics content, Rectangle rect)
        {
            var print = browser.Location;
            print.Offset(rect.Location);
            if (isHtml)
            {
                // The browser is resized to the rectangle so the snapshot matches the print area.
                if (browser.Size != rect.Size)
                    browser.Size = new Size(rect.Width, rect.Height);
                // The bitmap is created from content so it matches the target's resolution, then
                // copied and drawn at the browser's size.
                using (var bitmap = new Bitmap(rect.Width, rect.Height, content))
                {
                    browser.DrawToBitmap(bitmap, browser.ClientRectangle);
                    content.DrawImage(bitmap, new Rectangle(print, browser.Size));
                }
            }
            else if (CanLoad)
            {
                // Renders only when there is no buffer or the size changed. Printing a 400x300
                // rectangle twice renders once.
                if (buffer == null || OldHeigth != rect.Height || OldWidth != rect.Width)
                {
                    // Height comes before width here, and the rendered image comes back through
                    // buffer.
                    var x = new XamlToImage(rect.Height, rect.Width, content.DpiX, content.DpiY,
                        PixelFormats.Pbgra32, Xaml, ref buffer);
                    // If rendering left no image, nothing is drawn and the old sizes stay, so the
                    // next print tries again.
                    if (buffer == null)
                        return;

                    OldHeigth = rect.Height;
                    OldWidth = rect.Width;
                }
                // Drawn at the cached size, which equals the rectangle's size after the check
                // above.
                content.DrawImage(buffer, new Rectangle(print.X, print.Y, OldWidth, OldHeigth));
            }
        }

        #endregion IPrintable Members

        #region Designer

        /// <summary>
        ///     Required designer variable.
        /// </summary>
        private readonly IContainer components;

        /// <summary>
        ///     Método necessário para suporte do Designer - não modifique
        ///     o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // PrintUIReport
            // 
            Name = "PrintUIReport";
            ResumeLayout(false);
        }

        #endregion Designer
    }
}
