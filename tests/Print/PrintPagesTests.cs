/*
 * Renders print pages to bitmaps and checks where ink landed by counting dark pixels inside
 * rectangles. One test expects a FileNotFoundException that names an assembly to leave its element
 * blank while the rest of the page prints. Another expects one that names a plain file path to
 * propagate out of DrawElement. The theory builds an ETF session in a temporary standalone
 * database folder with only a left-ear line, and checks that the element for the other ear still
 * draws its axes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;
using ZALNERO.Common.XmlTools;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace Tests.Print
{
    public class PrintPagesTests
    {
        [Fact]
        public void AnElementWhoseAssemblyIsMissingLeavesItsPlaceEmptyAndTheRestOfThePageIsPrinted()
        {
            // The exception's FileName is an assembly display name, which the renderer is expected
            // to treat as a missing assembly.
            var missing = new ThrowingElement(new FileNotFoundException("missing", "PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"));
            var missingPlace = new Rectangle(50, 50, 700, 300);
            var textPlace = new Rectangle(50, 500, 700, 100);
            using (var pages = new PrintPages(new PrintTemplate("id", "Report"), null, false))
            {
                pages.Elements.Add(new PageElement(missing, new PrintTemplateElement { Bounds = missingPlace }));
                pages.Elements.Add(new PageElement(new Text(), new PrintTemplateElement { Bounds = textPlace }));

                using (Bitmap page = pages.RenderPage(1, 100))
                {
                    // No dark pixels here means the throwing element drew nothing in its own
                    // place.
                    Assert.Equal(0, DarkPixels(page, missingPlace));
                    Assert.True(DarkPixels(page, textPlace) > 50, "the text is printed in its place");
                    // Every dark pixel on the page lies in the text's place. Had the element's
                    // -450 shift stayed in force, text at y 500 would have landed at y 50, inside
                    // the empty place.
                    Assert.Equal(DarkPixels(page, new Rectangle(Point.Empty, page.Size)), DarkPixels(page, textPlace));
                }
            }
        }

        [Fact]
        public void AMissingFileThatIsNoAssemblyStillFailsThePrint()
        {
            // Here FileName is a path, not an assembly name, so the exception must not be
            // swallowed.
            var missing = new ThrowingElement(new FileNotFoundException("missing", "/tmp/report.xml"));
            using (var bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Assert.Throws<FileNotFoundException>(() => PrintPages.DrawElement(graphics, new PageElement(missing, new PrintTemplateElement()), PrintMode.Print));
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnEtfTestWithoutALineForTheChosenEarIsPrintedAsAnEmptyChart(bool perforated)
        {
            // A unique folder is used for each run; finally deletes it even when an assertion
            // fails.
            string folder = Path.Combine(Path.GetTempPath(), "PrintPagesTests-" + Guid.NewGuid());
            try
            {
                // a tube test transferred with the left ear's line only; the element shows the right ear
                ISession session = new SAInterface(folder).GetInstance<IPatient>().GetInstance<ISession>();
                session.ModuleId = ModuleId.IMP.ToGuid();
                var data = new TestData();
                // The perforated case pairs ETF2 settings with an ETF2 line, and the other case
                // pairs ETF3 settings with a plain line.
                data.SetTestSettings(perforated ? (TestSettings)new ETF2Settings { TestName = "ETF" } : new ETF3Settings { TestName = "ETF" });
                data.AddTestDataLine(perforated ? new ETF2TestDataLine { earSide = EarSide.Left } : new TestDataLine { earSide = EarSide.Left });
                XmlDocument document = XmlHelper.CreateDocument("Test");
                data.SaveToXML(document.DocumentElement);
                // The test stores the saved XML as UTF-8 bytes, the form the print element reads
                // from the session.
                session.GetInstance<ITest>().Data = System.Text.Encoding.UTF8.GetBytes(document.OuterXml);
                var place = new Rectangle(50, 50, 700, 400);
                using (var element = perforated ? (ZALNERO.IMP.ImpTestUIPrint.PrintElementBase)new PrintUIETFPerforated(new[] { session }) : new PrintUIETFTube(new[] { session }))
                using (var pages = new PrintPages(new PrintTemplate("id", "Report"), null, false))
                {
                    pages.Elements.Add(new PageElement((IPrintable)element, new PrintTemplateElement { Bounds = place }));

                    using (Bitmap page = pages.RenderPage(1, 100))
                    {
                        // This region, from 55,100 to 745,445, skips the first 50 pixels of the
                        // place, where the title is, so more than 500 dark pixels there must come
                        // from the chart.
                        Assert.True(DarkPixels(page, new Rectangle(55, 100, 690, 345)) > 500, "the axes are printed below the title");
                    }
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

        private sealed class ThrowingElement : IPrintable
        {
            private readonly FileNotFoundException exception;

            public ThrowingElement(FileNotFoundException exception)
            {
                this.exception = exception;
            }

            public string PrintSettings { get; set; }

            public PageElementTypeCollection GetPrintTypes
            {
                get { return null; }
            }

            public PageElementType PrintType { get; set; }

            public string PrintDisplayName
            {
                get { return "Throwing"; }
            }

            /// <summary>
            /// The transform is shifted before throwing so that any drawing state the page leaves
            /// unrestored would move the next element.
            /// </summary>
            public void Print(Graphics content, IControl control, PrintMode printMode)
            {
                // were this left in force, the text that follows would be printed in this element's place
                content.TranslateTransform(0, -450);
                throw exception;
            }
        }

        /// <summary>
        /// This counts pixels whose brightness is below 0.5, with Right and Bottom excluded; a 700
        /// by 300 area checks 210,000 pixels.
        /// </summary>
        private static int DarkPixels(Bitmap page, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                    {
                        count++;
                    }
                }
            }

            return count;
        }
    }
}
