/*
 * Tests print output: a template of print elements rendered to PDF and JPEG, the default layout's
 * page breaks, tympanogram label text, and a saved element font. Each printing test builds an
 * impedance session in a standalone database inside a fresh temp folder. It gives that session to
 * a wizard whose templates live in the same folder, adds a template as XML, selects it by id and
 * prints. In the JPEG the pages lie one below another. Template rectangles are scaled by
 * FileResolution / 100 to pixels, and pixels with brightness below 0.5 inside them count as ink.
 * The finally block deletes the folder even when an assertion fails.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using PdfSharp.Pdf.IO;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.Common.UI;
using ZALNERO.Common.UI.Logic;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace Tests.Print
{
    // The elements are WinForms controls; under Mono, controls made on a thread running beside the
    // OtoAccess test keep its host window's messages from arriving, so these run in its collection.
    [Collection("Remoting")]
    public class PrintWizardTests
    {
        [Fact]
        public void AReportOfTheGeneralElementsIsPrintedToFiles()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PrintWizardTests-" + Guid.NewGuid());
            try
            {
                // The folder does not need to exist yet: SAInterface is given the path and the
                // wizard's templates go into its Templates subfolder.
                PrintWizard wizard = WizardOfAnImpedanceSession(folder);
                var template = new PrintTemplate("a1b2c3", "Report");
                template.Elements.Add(new PrintTemplateElement { TypeName = typeof(Text).FullName, Bounds = new Rectangle(50, 50, 700, 100) });
                template.Elements.Add(new PrintTemplateElement { TypeName = typeof(SessionDate).FullName, Bounds = new Rectangle(50, 200, 700, 100) });
                // The only element with Page = 2; it alone makes the output two pages long.
                template.Elements.Add(new PrintTemplateElement { TypeName = typeof(Text).FullName, Page = 2, Bounds = new Rectangle(50, 50, 700, 100) });
                wizard.AddTemplate(template.ToXml());
                // The id must equal the one given to the template's constructor, or a different
                // template would be printed.
                wizard.TemplateId = "a1b2c3";

                // Both outputs share folder and base name, so each returned path is used rather
                // than built by hand.
                string pdf = wizard.PrintToFile(folder, "report", FileType.PDF, PrintMode.SavePDF, false);
                string jpeg = wizard.PrintToFile(folder, "report", FileType.JPEG, PrintMode.Print, false);

                string pdfText = File.ReadAllText(pdf);
                // A PDF file starts with the "%PDF" header, so reading it as text is enough for
                // this check.
                Assert.StartsWith("%PDF", pdfText);
                // Import mode opens the file read-only, which is all that reading the page count
                // needs.
                Assert.Equal(2, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
                using (var picture = new Bitmap(jpeg))
                {
                    // Template units times this scale give pixels. For example, at a resolution of
                    // 150 the text box at (50, 50) would start at pixel (75, 75).
                    float scale = PrintPages.FileResolution / 100f;
                    // Rounded up the same way the page image height must be, so that twice this
                    // value equals the height of the two-page image.
                    int pageHeight = (int)Math.Ceiling(PrintTemplate.PageSize.Height * scale);
                    Assert.Equal(2 * pageHeight, picture.Height);
                    Assert.True(DarkPixels(picture, new Rectangle(50, 50, 700, 100), scale, 0) > 50, "the text is printed");
                    Assert.True(DarkPixels(picture, new Rectangle(50, 200, 700, 100), scale, 0) > 50, "the session date is printed");
                    // The same rectangle as the first text, shifted down one page height so the
                    // check lands on page 2.
                    Assert.True(DarkPixels(picture, new Rectangle(50, 50, 700, 100), scale, pageHeight) > 50, "the text is printed on page 2");
                    // An area under the elements on page 1 must hold no ink at all.
                    Assert.Equal(0, DarkPixels(picture, new Rectangle(50, 400, 700, 600), scale, 0));
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void TheDefaultLayoutStartsANewPageWhenARowDoesNotFit()
        {
            Type[] cells = Enumerable.Repeat(typeof(Text), 10).ToArray();

            // With ten Text cells after three header elements, page 1 holds the headers and four
            // cells. The rest move to page 2, whose first element starts at the top margin.
            PrintTemplate template = PrintTemplate.CreateDefault("id", new[] { typeof(Text), typeof(SessionDate), typeof(HardwareName) }, 80, cells, 300);

            Assert.Equal(2, template.PageCount);
            Assert.Equal(3 + 4, template.Elements.Count(element => element.Page == 1));
            // Every element, on either page, must end above the bottom margin.
            Assert.All(template.Elements, element => Assert.True(element.Bounds.Bottom <= PrintTemplate.PageSize.Height - PrintTemplate.Margin));
            Assert.Equal(PrintTemplate.Margin, template.Elements.First(element => element.Page == 2).Bounds.Top);
        }

        [Fact]
        public void AnImpedanceTympanogramsLabelsKeepTheAdmittanceTermWhenTheyAreSizedToThePage()
        {
            using (var labels = new PrintUITympLabels())
            {
                labels.SetTympTerminoligy(TympViewTerm.Admittance);
                labels.ComplianceValue = "0.8";
                // The width is set after the terminology and value, so the labels are laid out
                // again with those already in place.
                labels.Width = 400;

                Assert.Contains(labels.Controls.Cast<System.Windows.Forms.Control>(), label => label.Text.StartsWith(ImpCommon.Properties.Resources.StringAdmittance + ": 0.8"));
            }
        }

        [Fact]
        public void TheSessionDateIsPrintedInTheFontItsSavedSettingsHold()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PrintWizardTests-" + Guid.NewGuid());
            try
            {
                PrintWizard wizard = WizardOfAnImpedanceSession(folder);
                var template = new PrintTemplate("a1b2c3", "Report");
                // the same session date twice, as saved: once with no font, once with a large one
                foreach (string font in new[] { null, Serializer.ToString(new Font(Fonts.Normal.FontFamily, 24f)) })
                {
                    string settings = Serializer.XmlSerialize(new PrintElementSettings { Font = font, Modules = 2047, UseCurrentCulture = true });
                    // The element without a font goes at y 50 and the one with the large font at y
                    // 200, so each can be measured separately.
                    template.Elements.Add(new PrintTemplateElement { TypeName = typeof(SessionDate).FullName, Settings = settings, Bounds = new Rectangle(50, font == null ? 50 : 200, 700, 100) });
                }
                wizard.AddTemplate(template.ToXml());
                wizard.TemplateId = "a1b2c3";

                string jpeg = wizard.PrintToFile(folder, "report", FileType.JPEG, PrintMode.Print, false);

                using (var picture = new Bitmap(jpeg))
                {
                    float scale = PrintPages.FileResolution / 100f;
                    int normalRows = DarkRows(picture, new Rectangle(50, 50, 700, 100), scale);
                    Assert.True(normalRows > 0, "the session date is printed");
                    // The rows a line of text covers grow with the font size, so the large font
                    // must cover more than twice the rows of the default font.
                    Assert.True(DarkRows(picture, new Rectangle(50, 200, 700, 100), scale) > 2 * normalRows, "the saved font is used");
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                {
                    Directory.Delete(folder, true);
                }
            }
        }

        /// <summary>
        /// The print wizard of an impedance session with a test, of a client of the standalone database in the folder.
        /// </summary>
        private static PrintWizard WizardOfAnImpedanceSession(string folder)
        {
            // Creating a patient in the new database, then a session under it, gives the session a
            // client to print.
            ISession session = new SAInterface(folder).GetInstance<IPatient>().GetInstance<ISession>();
            session.ModuleId = ModuleId.IMP.ToGuid();
            session.CreateDate = new DateTime(2024, 3, 1, 10, 30, 0);
            // Gives the session a test, so it is an impedance session with one test.
            session.GetInstance<ITest>();
            return new PrintWizard(Path.Combine(folder, "Templates"), null) { CurrentSessionsList = new[] { session } };
        }

        /// <summary>
        /// Counts the pixel rows in the area that hold at least one dark pixel. The break stops at
        /// the first dark pixel, so each row counts once; a line of text 12 pixels tall gives about
        /// 12.
        /// </summary>
        private static int DarkRows(Bitmap picture, Rectangle area, float scale)
        {
            int rows = 0;
            for (int y = (int)(area.Top * scale); y < (int)(area.Bottom * scale); y++)
            {
                for (int x = (int)(area.Left * scale); x < (int)(area.Right * scale); x++)
                {
                    if (picture.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        rows++;
                        break;
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Counts every dark pixel in the area. top is a pixel offset added to the scaled
        /// rectangle, for example pageHeight to measure the same spot on page 2.
        /// </summary>
        private static int DarkPixels(Bitmap picture, Rectangle area, float scale, int top)
        {
            int count = 0;
            for (int x = (int)(area.Left * scale); x < (int)(area.Right * scale); x++)
            {
                for (int y = top + (int)(area.Top * scale); y < top + (int)(area.Bottom * scale); y++)
                {
                    if (picture.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
