using System.Drawing;
using System.IO;
using Xunit;
using ZALNERO.Common.PrintWizard;
using ZALNERO.Common.PrintWizard.GeneralPrintElements;

namespace Tests.Print
{
    public class PrintPagesTests
    {
        [Fact]
        public void AnElementWhoseAssemblyIsMissingLeavesItsPlaceEmptyAndTheRestOfThePageIsPrinted()
        {
            // The file name is an assembly display name, not a path. The test expects such a
            // failure to leave only this element's place empty.
            var missing = new ThrowingElement(new FileNotFoundException("missing", "PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"));
            var missingPlace = new Rectangle(50, 50, 700, 300);
            var textPlace = new Rectangle(50, 500, 700, 100);
            using (var pages = new PrintPages(new PrintTemplate("id", "Report"), null, false))
            {
                pages.Elements.Add(new PageElement(missing, new PrintTemplateElement { Bounds = missingPlace }));
                pages.Elements.Add(new PageElement(new Text(), new PrintTemplateElement { Bounds = textPlace }));

                using (Bitmap page = pages.RenderPage(1, 100))
                {
                    // Nothing is drawn here, not even the text. A leftover 450 shift would have
                    // moved the text from 500 up to 50, into this place.
                    Assert.Equal(0, DarkPixels(page, missingPlace));
                    Assert.True(DarkPixels(page, textPlace) > 50, "the text is printed in its place");
                    // The whole page has as many dark pixels as the text's place, so nothing is
                    // printed outside it.
                    Assert.Equal(DarkPixels(page, new Rectangle(Point.Empty, page.Size)), DarkPixels(page, textPlace));
                }
            }
        }

        [Fact]
        public void AMissingFileThatIsNoAssemblyStillFailsThePrint()
        {
            // Here the file name is a path, not an assembly name, so DrawElement must let the
            // exception through.
            var missing = new ThrowingElement(new FileNotFoundException("missing", "/tmp/report.xml"));
            using (var bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                Assert.Throws<FileNotFoundException>(() => PrintPages.DrawElement(graphics, new PageElement(missing, new PrintTemplateElement()), PrintMode.Print));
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

            public void Print(Graphics content, IControl control, PrintMode printMode)
            {
                // were this left in force, the text that follows would be printed in this element's place
                content.TranslateTransform(0, -450);
                throw exception;
            }
        }

        private static int DarkPixels(Bitmap page, Rectangle area)
        {
            int count = 0;
            for (int x = area.Left; x < area.Right; x++)
            {
                for (int y = area.Top; y < area.Bottom; y++)
                {
                    // A pixel with brightness below half counts as dark; the threshold assertions
                    // depend on a light background.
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
