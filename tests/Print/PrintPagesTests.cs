using System.Drawing;
using System.IO;
using Xunit;
using ZALNERO.Common.PrintWizard;

namespace Tests.Print
{
    public class PrintPagesTests
    {
        [Fact]
        public void AnElementWhoseAssemblyIsMissingLeavesItsPlaceEmpty()
        {
            var missing = new ThrowingElement(new FileNotFoundException("missing", "PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35"));
            using (var bitmap = new Bitmap(100, 100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                PrintPages.DrawElement(graphics, new PageElement(missing, new PrintTemplateElement()), PrintMode.Print);

                Assert.True(graphics.Transform.IsIdentity, "the element's transform is undone");
            }
        }

        [Fact]
        public void AMissingFileThatIsNoAssemblyStillFailsThePrint()
        {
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
                content.TranslateTransform(10, 10);
                throw exception;
            }
        }
    }
}
