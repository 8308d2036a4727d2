using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SELDAVEX.Common.DatabaseInterface;
using Xunit;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.PrintWizard;
using ZALNERO.IMP.ImpTestUIPrint;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;

namespace Tests.Impedance
{
    /// <summary>
    /// The printout of impedance tests measured on the simulated instrument and saved into a
    /// session, drawn by the module's print elements the way the print wizard draws them.
    /// </summary>
    public class ImpedancePrintTests : IDisposable
    {
        private readonly SimulatedImpedance impedance = new SimulatedImpedance();

        public void Dispose()
        {
            impedance.Dispose();
        }

        /// <summary>Measures a tympanogram and a reflex test on the right ear and saves them into a session.</summary>
        private ISession MeasuredSession()
        {
            var protocol = new ProtocolSettings { Name = "Tymp and reflex" };
            protocol.AddTest(TestType.Tympanometry).AutoRun = true;
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexFixedIntensity);
            reflex.AutoRun = true;
            reflex.SubReflexSettingsList.Clear();
            reflex.SubReflexSettingsList.Add(new SubReflexSettings(true) { AutoRun = true, Stimulus = Stimulus._1_kHz, Output = Output.Ipsi, StartLevel = 80, StopLevel = 95 });
            impedance.Run(protocol, EarSide.Right);
            var session = new MemorySession();
            impedance.Logic.Save(session, null, false);
            return session;
        }

        /// <summary>Draws the element onto a white page of the size, as the wizard prints it.</summary>
        private static Bitmap Printed(IPrintable element, int width, int height, string name)
        {
            element.PrintSettings = element.PrintSettings;
            var page = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(page))
            {
                graphics.Clear(Color.White);
                element.Print(graphics, new Bounds(new RectangleF(10, 10, width - 20, height - 20)), PrintMode.Print);
            }

            page.Save(Path.Combine(Path.GetTempPath(), "impedance-printout-" + name + ".png"));
            return page;
        }

        /// <summary>The number of pixels drawn in the (right) ear's red.</summary>
        private static int RedPixels(Bitmap page)
        {
            int count = 0;
            for (int x = 0; x < page.Width; x++)
            {
                for (int y = 0; y < page.Height; y++)
                {
                    Color pixel = page.GetPixel(x, y);
                    if (pixel.R > 180 && pixel.G < 90 && pixel.B < 90)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        [Fact]
        public void TheTympanogramAndTheReflexesOfASavedSessionArePrintedInTheEarsColour()
        {
            ISession[] sessions = { MeasuredSession() };

            Bitmap tympanogram = Printed(new PrintUITymp(sessions), 600, 400, "tymp");
            Bitmap reflexes = Printed(new PrintUIReflex(sessions), 800, 300, "reflex");

            Assert.True(RedPixels(tympanogram) > 200, "the tympanogram has " + RedPixels(tympanogram) + " red pixels");
            Assert.True(RedPixels(reflexes) > 200, "the reflexes have " + RedPixels(reflexes) + " red pixels");
            Assert.True(RedPixels(Printed(new PrintUITymp(new ISession[0]), 600, 400, "empty")) < 20);
        }

        private sealed class Bounds : IControl
        {
            public Bounds(RectangleF printBounds)
            {
                PrintBounds = printBounds;
            }

            public RectangleF PrintBounds { get; }
        }

        /// <summary>A database session kept in memory: the tests the module saves into it.</summary>
        private sealed class MemorySession : ISession
        {
            private readonly List<ITest> tests = new List<ITest>();

            public string Name { get; set; }

            public Guid ModuleId { get; set; }

            public DateTime CreateDate { get; set; }

            public IProtocol Protocol => null;

            public IEnumerable<ITest> Tests => tests;

            public string ScreenerName => null;

            public IExaminer Examiner => null;

            public string Image { get; set; }

            public string Report { get; set; }

            public T GetInstance<T>() where T : class
            {
                var test = new MemoryTest();
                tests.Add(test);
                return test as T;
            }

            public IHardwareInfo GetHardwareInfo() => null;

            public void EmbedMetaDataInProtocolSettings()
            {
            }

            public void Save(bool isLogging = true)
            {
            }

            public void Delete()
            {
            }
        }

        private sealed class MemoryTest : ITest
        {
            public string Name { get; set; }

            public int EarSideId { get; set; }

            public byte[] Data { get; set; }

            public string Settings { get; set; }
        }
    }
}
