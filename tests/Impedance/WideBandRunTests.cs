/*
 * Runs a wideband tympanometry protocol on the impedance screen, prints it through a template with
 * one triple-tympanogram element to a JPEG, and saves the session. The test method starts
 * PrintAndSave in a separate program domain inside a settings folder scope. PrintAndSave builds
 * the protocol and template. Inside the IMPMainUITests.OnScreen callback it prints, counts red
 * pixels in the element's box and in its right third, then saves and expects one session holding
 * tests.
 */
using System;
using System.Drawing;
using System.IO;
using SELDAVEX.Common.DatabaseInterface;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.SuiteCommon.SuiteLogic;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestLogic;
using ZALNERO.Titan.Suite.Impedance.Settings;
using FileType = ZALNERO.Common.PrintWizard.FileType;

namespace Tests.Impedance
{
    /// <summary>
    /// A wideband tympanometry run on the impedance screen on the suite in simulation mode, printed
    /// and saved with the session.
    /// </summary>
    public class WideBandRunTests
    {
        [Fact]
        public void AWidebandTympanometryRunOnTheSimulatedInstrumentPrintsItsTympanogramsAndIsSavedWithTheSession()
        {
            using (new SettingsFolder())
            {
                // The method is found by name, so nameof keeps this call in step with a rename of
                // PrintAndSave.
                ProgramDomain.Run(typeof(WideBandRunTests), nameof(PrintAndSave));
            }
        }

        private static void PrintAndSave()
        {
            // PrintTemplateID must equal the id given to the template below, because the wizard is
            // later looked up through the current settings' PrintTemplateID.
            var protocol = new ProtocolSettings { Name = "Wideband to keep", PrintTemplateID = "imp-wbt-test" };
            var template = new PrintTemplate("imp-wbt-test", "Impedance");
            // Bounds are in template units; they are scaled to image pixels before the red count.
            var place = new Rectangle(50, 100, 700, 300);
            template.Elements.Add(new PrintTemplateElement { TypeName = typeof(PrintUIWideBandTympTripleTymp).FullName, Bounds = place });
            // The callback below only prints and saves, so the test is flagged AutoRun to have
            // data on screen by then.
            protocol.AddTest(TestType.WideBandTympanometry).AutoRun = true;

            IMPMainUITests.OnScreen(protocol, EarSide.Right, (module, suite) =>
            {
                // A new GUID in "N" form (32 hex digits, no hyphens) gives each run its own output
                // folder.
                string folder = Path.Combine(Path.GetTempPath(), "WideBandPrint-" + Guid.NewGuid().ToString("N"));
                ((PrintWizard)suite.Logic.GetInterface<IPrintWizard>()).AddTemplate(template.ToXml());
                IPrintWizard wizard = Tools.GetPrintWizard(suite.Logic, LogicManager.Instance().CurrentSettings.PrintTemplateID);
                string jpeg = wizard.PrintToFile(folder, "wideband", FileType.JPEG, PrintMode.Print, false);
                using (var page = new Bitmap(jpeg))
                {
                    // Maps template units to image pixels: with a FileResolution of 200, scale is
                    // 2 and the box becomes x 100, y 200, 1400 by 600; casts below truncate.
                    float scale = PrintPages.FileResolution / 100f;
                    int red = IMPMainUITests.RedPixels(page.Clone(new Rectangle((int)(place.X * scale), (int)(place.Y * scale), (int)(place.Width * scale), (int)(place.Height * scale)), page.PixelFormat));
                    Assert.True(red > 200, "the printed tympanograms show " + red + " red pixels");

                    // the third tympanogram (678 Hz, its curve about 2 mmho high) inside the axis its print sets
                    int red678 = IMPMainUITests.RedPixels(page.Clone(new Rectangle((int)((place.X + place.Width * 2 / 3) * scale), (int)(place.Y * scale), (int)(place.Width / 3 * scale), (int)(place.Height * scale)), page.PixelFormat));
                    // The strip starts at x 50 + 1400/3 = 516 (integer division) and is 233 wide,
                    // one third of the element, so a lower bar of 50 is used.
                    Assert.True(red678 > 50, "the printed 678 Hz tympanogram shows " + red678 + " red pixels");
                }

                module.SaveToDatabase();
                // Saving exactly once must leave the client with a single session.
                ISession saved = Assert.Single(suite.Client.Sessions);
                Assert.NotEmpty(saved.Tests);
            });
        }
    }
}
