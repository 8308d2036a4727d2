/*
 * Saves a client in a fresh standalone database, builds Form15 for that client with no module
 * logics, writes its PDF into the same temporary folder and checks through PdfSharp that the file
 * has two pages.
 */
using System;
using System.IO;
using PdfSharp.Pdf.IO;
using SELDAVEX.Common.DatabaseInterface;
using SELDAVEX.Database.StandaloneDatabaseNext;
using Xunit;
using ZALNERO.SuiteCommon.SuiteCommonLibrary.Interfaces;
using ZALNERO.SuiteCommon.SuiteUi;

namespace Tests.Suite
{
    public class Form15Tests : IDisposable
    {
        /// <summary>
        /// xUnit makes an instance per test, so each test gets a database folder of its own, which
        /// Dispose removes with all its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "Form15Tests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void TheFormForAClientIsSavedAsATwoPagePdf()
        {
            var database = new SAInterface(folder);
            IPatient client = database.GetInstance<IPatient>();
            client.FirstName = "Anna";
            client.LastName = "Berg";
            client.BirthDate = new DateTime(1950, 3, 2);
            client.Save(true);
            string pdf = Path.Combine(folder, "form15.pdf");

            // The form is disposed only after SavePdf has written the file that the page count is
            // read from.
            using (var form = new Form15(new IModuleLogic[0], folder, client))
            {
                form.SavePdf(pdf);
            }

            Assert.Equal(2, PdfReader.Open(pdf, PdfDocumentOpenMode.Import).PageCount);
        }
    }
}
