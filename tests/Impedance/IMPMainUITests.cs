using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PdfSharp.Pdf.IO;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.WBT;
using static Tests.Suite.SuiteOnScreen;
using ComboBox = System.Windows.Forms.ComboBox;
using FileType = ZALNERO.Common.PrintWizard.FileType;
using Side = ZALNERO.Common.GeneralHardware.DeviceSync.Side;

namespace Tests.Impedance
{
    /// <summary>
    /// The impedance module's screen on the suite in simulation mode: a protocol is started on the
    /// screen, its tests run through the module's logic and each test's view draws the result in the
    /// right ear's red; the session is printed, saved and shown again.
    /// </summary>
    public class IMPMainUITests
    {
        [Fact]
        public void TheScreenRunsATympanometryAndAReflexTestAndDrawsTheTympanogramAndTheReflexCurves()
        {
            Run(nameof(TympAndReflex));
        }

        private static void TympAndReflex()
        {
            var protocol = new ProtocolSettings { Name = "Tymp and reflex" };
            TestSettings tymp = protocol.AddTest(TestType.Tympanometry);
            tymp.AutoRun = true;
            tymp.TestName = "Tympanometry";
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
            reflex.AutoRun = true;
            reflex.TestName = "Reflex";
            reflex.SubReflexSettingsList.Clear();
            reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });

            OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                var tympLine = (TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLine(EarSide.Right);
                Assert.True(tympLine.ResultData.DataList.Count > 20);
                ReflexMatrixData matrix = ((ReflexTestData)TestDataManager.Instance().GetTestData(1)).GetReflexMatrixData(EarSide.Right);
                Assert.Equal(4, matrix.TestDataLines.Count());

                // the reflex view is shown at the end of the run; the tympanogram once its test is chosen
                int reflexRed = RedPixels(View(module, "impedance-screen-reflex"));
                module.ShowTest(default(Side), Guid.Empty, 0);
                Application.DoEvents();
                int tympRed = RedPixels(View(module, "impedance-screen-tymp"));

                Assert.True(reflexRed > 400, "the reflex view shows " + reflexRed + " red pixels");
                Assert.True(tympRed > 200, "the tympanometry view shows " + tympRed + " red pixels");
            });
        }

        [Fact]
        public void TheScreenOffersItsMenusAndProtocolListWhileItsProtocolIsIdleAndLocksThemWhileATestRuns()
        {
            Run(nameof(IdleAndRunning));
        }

        private static void IdleAndRunning()
        {
            var protocol = new ProtocolSettings { Name = "Tymp, idle and running" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            bool idleOffered = false;
            bool runningLocked = false;

            OnScreen(protocol, EarSide.Right,
                (module, suite) => Assert.True(Offered(module), "the menus and the protocol list stay locked after the run"),
                module => idleOffered = Offered(module),
                module => runningLocked = !Control<MenuStrip>(module, "menuStrip1").Enabled && !Control<ComboBox>(module, "protocolComboBox").Enabled);

            Assert.True(idleOffered, "the menus and the protocol list are locked while the protocol is idle");
            Assert.True(runningLocked, "the menus and the protocol list are offered while the test runs");
        }

        [Fact]
        public void AtTheProgramsEndTheFinalizersOfTheViewsLeftUndisposedDisposeNoOtherControl()
        {
            Run(nameof(ViewsFinalized));
        }

        private static void ViewsFinalized()
        {
            var protocol = new ProtocolSettings { Name = "Views finalized" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
            reflex.AutoRun = true;
            reflex.SubReflexSettingsList.Clear();
            reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });
            protocol.AddTest(TestType.ReflexDecay).AutoRun = true;
            protocol.AddTest(TestType.ReflexLatency).AutoRun = true;
            OnScreen(protocol, EarSide.Right, (module, suite) => { });

            // the suite is closed: the views not shown were not disposed with it, so at the program's
            // end the runtime runs their finalizers (on its finalizer thread), each on its own
            Control[] left = protocol.TestsList.SelectMany(test => All(test.testView.Panel)).Where(control => !control.IsDisposed).ToArray();
            Assert.Contains(left, control => control is ImpTestUI.ReflexMatrixControl.ReflexMatrixControlFinal);
            MethodInfo finalize = typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Control control in left)
            {
                Assert.False(control.IsDisposed, control.GetType().Name + " was disposed by another control's finalizer");
                finalize.Invoke(control, null);
            }

            IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
        }

        private static void Run(string body)
        {
            using (new SettingsFolder())
            {
                ProgramDomain.Run(typeof(IMPMainUITests), body);
            }
        }

        private static bool Offered(IMPMainUI module)
        {
            return Control<MenuStrip>(module, "menuStrip1").Enabled && Control<ComboBox>(module, "protocolComboBox").Enabled;
        }

        private static T Control<T>(IMPMainUI module, string name)
        {
            return (T)typeof(IMPMainUI).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
        }

        [Fact]
        public void TheScreenRunsAWidebandTympanometryAndDrawsItsAbsorbance()
        {
            Run(nameof(Wideband));
        }

        private static void Wideband()
        {
            var protocol = new ProtocolSettings { Name = "Wideband" };
            TestSettings wbt = protocol.AddTest(TestType.WideBandTympanometry);
            wbt.AutoRun = true;
            wbt.TestName = "WBT";

            OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                var data = (WideBandTympanometryTestData)TestDataManager.Instance().GetTestData(0);
                Assert.Single(data.GetWideBandTestDataLine(EarSide.Right));

                int red = RedPixels(View(module, "impedance-screen-wbt"));
                Assert.True(red > 200, "the wideband view shows " + red + " red pixels");
            });
        }

        [Fact]
        public void TheScreenPrintsItsSessionToAPdfSavesItAndShowsItAgainFromTheDatabase()
        {
            Run(nameof(PrintSaveShow));
        }

        private static void PrintSaveShow()
        {
            // the printout's layout: the session's date, the tympanogram and the reflexes (the default
            // layout holds the report too, which is drawn with WPF, absent under Mono)
            var protocol = new ProtocolSettings { Name = "Tymp to keep", PrintTemplateID = "imp-screen-test" };
            var template = new PrintTemplate("imp-screen-test", "Impedance");
            var tympPlace = new Rectangle(50, 150, 600, 400);
            var reflexPlace = new Rectangle(50, 600, 700, 300);
            template.Elements.Add(new PrintTemplateElement { TypeName = typeof(SessionDate).FullName, Bounds = new Rectangle(50, 50, 700, 60) });
            template.Elements.Add(new PrintTemplateElement { TypeName = typeof(PrintUITymp).FullName, Bounds = tympPlace });
            template.Elements.Add(new PrintTemplateElement { TypeName = typeof(PrintUIReflex).FullName, Bounds = reflexPlace });
            TestSettings tymp = protocol.AddTest(TestType.Tympanometry);
            tymp.AutoRun = true;
            tymp.TestName = "Tympanometry";
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
            reflex.AutoRun = true;
            reflex.TestName = "Reflex";
            reflex.SubReflexSettingsList.Clear();
            reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });

            OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                var measured = ((TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLine(EarSide.Right)).ResultData.DataList.ToArray();

                // the printout of the module's session, as the suite's print to file makes it
                string folder = Path.Combine(Path.GetTempPath(), "ImpMainUIPrint-" + Guid.NewGuid().ToString("N"));
                ((PrintWizard)suite.Logic.GetInterface<IPrintWizard>()).AddTemplate(template.ToXml());
                IPrintWizard wizard = Tools.GetPrintWizard(suite.Logic, LogicManager.Instance().CurrentSettings.PrintTemplateID);
                string pdf = wizard.PrintToFile(folder, "impedance", FileType.PDF, PrintMode.SavePDF, false);
                string jpeg = wizard.PrintToFile(folder, "impedance", FileType.JPEG, PrintMode.Print, false);
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));
                Assert.True(PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount >= 1);
                using (var page = new Bitmap(jpeg))
                {
                    float scale = PrintPages.FileResolution / 100f;
                    Func<Rectangle, int> red = place => RedPixels(page.Clone(new Rectangle((int)(place.X * scale), (int)(place.Y * scale), (int)(place.Width * scale), (int)(place.Height * scale)), page.PixelFormat));
                    Assert.True(red(tympPlace) > 200, "the printed tympanogram shows " + red(tympPlace) + " red pixels");
                    Assert.True(red(reflexPlace) > 200, "the printed reflexes show " + red(reflexPlace) + " red pixels");
                }

                module.SaveToDatabase();
                ISession saved = Assert.Single(suite.Client.Sessions);
                Assert.Equal(ModuleId.IMP.ToGuid(), saved.ModuleId);
                Assert.NotEmpty(saved.Tests);

                // the stored session chosen in the session list is shown with the measured tympanogram
                var sessions = Control<ComboBox>(module, "sessionComboBox");
                Assert.Equal(2, sessions.Items.Count);
                sessions.SelectedIndex = 1;
                module.sessionComboBox_SelectionChangeCommitted(sessions, EventArgs.Empty);
                Application.DoEvents();

                Assert.Equal(TitanViewState.Database, LogicManager.Instance().ViewState);
                var shown = ((TympanometryTestDataLine)TestDataManager.Instance().GetTestData(0).GetTestDataLine(EarSide.Right)).ResultData.DataList;
                // the session keeps the admittance to four decimals
                Assert.Equal(measured.Select(point => Math.Round(point.Y, 4)), shown.Select(point => Math.Round(point.Y, 4)));
                Assert.True(RedPixels(View(module, "impedance-screen-stored")) > 200, "the stored tympanogram is drawn");
            });
        }

        /// <summary>
        /// Shows the module's screen on the suite in simulation mode (on the database given, else a
        /// standalone one) with the protocol loaded, lets the idle check look at it, starts the
        /// protocol for the ear on the screen, lets the running check look while the run goes and
        /// waits for its end (the tester goes ahead at each pause and takes the level a reflex decay
        /// or latency test proposes; or gives the answer given), then lets the check look at the screen.
        /// </summary>
        internal static void OnScreen(ProtocolSettings protocol, EarSide ear, Action<IMPMainUI, SuiteOnScreen> check, Action<IMPMainUI> idle = null, Action<IMPMainUI> running = null, IDatabase database = null, Action<Form> answer = null)
        {
            using (var suite = new SuiteOnScreen(database))
            {
                var module = suite.Show<IMPMainUI>(ModuleId.Impedance);
                ProtocolSettingsHolder.Instance().AllProtocols.Add(protocol);
                LogicManager.Instance().LoadSelectedProtocol(protocol.Name, true);
                Application.DoEvents();
                idle?.Invoke(module);

                bool ended = false;
                LogicManager.Instance().ProtocolEndedEvent += () => ended = true;
                ModalDialog.Answer(() =>
                {
                    module.StartProtocol(ear, protocol.Name);
                    Assert.True(Until(() => ended || LogicManager.Instance().TestState == TitanTestState.Running, 10), "the protocol did not start");
                    running?.Invoke(module);
                    Assert.True(Until(() => ended, 120), "the protocol did not end");
                }, answer ?? (dialog => dialog.AcceptButton.PerformClick()));
                // the views take the end of the last test in the messages posted them
                Application.DoEvents();
                check(module, suite);
            }
        }

        /// <summary>The picture of the module's view area (the shown test's views), kept under the name in the temp folder.</summary>
        private static Bitmap View(IMPMainUI module, string name)
        {
            var views = (Control)typeof(IMPMainUI).GetField("mainPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(module);
            var picture = new Bitmap(views.Width, views.Height);
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                Draw(views, graphics, Point.Empty);
            }

            picture.Save(Path.Combine(Path.GetTempPath(), name + ".png"));
            return picture;
        }

        /// <summary>
        /// Draws each visible control where it stands, children over their parent (Mono's
        /// DrawToBitmap draws a control without its children).
        /// </summary>
        private static void Draw(Control control, Graphics graphics, Point at)
        {
            if (!control.Visible || control.Width <= 0 || control.Height <= 0)
            {
                return;
            }

            using (var own = new Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(own, new Rectangle(Point.Empty, control.Size));
                graphics.DrawImage(own, at);
            }

            for (int index = control.Controls.Count - 1; index >= 0; index--)
            {
                Control child = control.Controls[index];
                Draw(child, graphics, new Point(at.X + child.Left, at.Y + child.Top));
            }
        }

        /// <summary>The number of pixels in the (right) ear's red.</summary>
        internal static int RedPixels(Bitmap picture)
        {
            int count = 0;
            for (int x = 0; x < picture.Width; x++)
            {
                for (int y = 0; y < picture.Height; y++)
                {
                    Color pixel = picture.GetPixel(x, y);
                    if (pixel.R > 180 && pixel.G < 90 && pixel.B < 90)
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
