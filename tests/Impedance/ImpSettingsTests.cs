/*
 * Checks the impedance module's protocol settings by writing a protocol into an XML element and
 * reading it back into a new ProtocolSettings. The copy is compared with the original by its
 * properties, by Equals, and by saving it again and comparing the XML text. Other tests load the
 * protocols through ProtocolSettingsHolder (the factory protocol, an unreadable user file) and
 * check reflex stop levels against the stimulus maximums. One test builds a protocol in the setup
 * dialog in one ProgramDomain.Run call and looks it up by name in a second call. Both calls run
 * inside the same SettingsFolder scope.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ImpCommon;
using System.Xml;
using Tests.Suite;
using Xunit;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpSettingsData;
using ZALNERO.Titan.Suite.Impedance.Settings;
using ZALNERO.Titan.Suite.Impedance.TestSettingsUI;
using static Tests.Suite.SuiteOnScreen;
using ModuleId = SELDAVEX.Common.DatabaseInterface.ModuleId;
using RegionCode = ZALNERO.Common.GeneralSuiteAndModuleInterface.RegionCode;

namespace Tests.Impedance
{
    public class ImpSettingsTests
    {
        /// <summary>
        /// Each call builds a new document, so saving two equal protocols gives the same OuterXml,
        /// which the round-trip test compares.
        /// </summary>
        private static XmlElement Save(ProtocolSettings protocol)
        {
            XmlDocument document = XmlHelper.CreateDocument("ImpSettings", "ImpSettings.xsd", "1");
            XmlElement element = XmlHelper.AddElement(document.DocumentElement, "Protocol");
            protocol.SaveToXML(element);
            return element;
        }

        /// <summary>
        /// The copy is filled only from the saved element, so any value SaveToXML does not write
        /// comes back unset.
        /// </summary>
        private static ProtocolSettings SaveAndLoad(ProtocolSettings protocol)
        {
            var loaded = new ProtocolSettings();
            loaded.LoadFromXML(Save(protocol));
            return loaded;
        }

        /// <summary>
        /// The second column is the type the loaded test reports. For alias rows it differs from
        /// the added one: Tymp reads back as Tympanometry and ETF_1000 as Etf1.
        /// </summary>
        [Theory]
        [InlineData(TestType.Tymp, TestType.Tympanometry)]
        [InlineData(TestType.ETF_1000, TestType.Etf1)]
        [InlineData(TestType.ETF_1250, TestType.Etf2)]
        [InlineData(TestType.ETF_500, TestType.Etf3)]
        [InlineData(TestType.Pause, TestType.Pause)]
        [InlineData(TestType.ReflexDecay, TestType.ReflexDecay)]
        [InlineData(TestType.ReflexLatency, TestType.ReflexLatency)]
        [InlineData(TestType.ReflexStapedialThreshold, TestType.Reflex)]
        [InlineData(TestType.ReflexIpsilateral, TestType.ReflexAutoSearch)]
        [InlineData(TestType.ESRT, TestType.ESRT)]
        [InlineData(TestType.SweptProbeTone, TestType.SweptProbeTone)]
        [InlineData(TestType.WBT_Tymp, TestType.WideBandTympanometry)]
        [InlineData(TestType.WBT_Absorbance, TestType.WideBandAbsorbance)]
        [InlineData(TestType.WBT_Reflexes, TestType.WideBandReflex)]
        public void EachTestAProtocolCanHoldIsReadBackAsSaved(TestType added, TestType expected)
        {
            var protocol = new ProtocolSettings { Name = "Protocol", PrintTemplateID = "Template" };
            TestSettings test = protocol.AddTest(added);
            test.TestName = "Test " + added;

            ProtocolSettings loaded = SaveAndLoad(protocol);

            Assert.Equal("Protocol", loaded.Name);
            Assert.Equal(protocol.GUID, loaded.GUID);
            Assert.Single(loaded.TestsList);
            Assert.Equal(expected, loaded.TestsList[0].Testtype);
            // Saving the loaded copy again must give identical XML, so nothing shifts over a
            // second round trip.
            Assert.Equal(Save(protocol).OuterXml, Save(loaded).OuterXml);
        }

        [Fact]
        public void ChangedTestValuesAreReadBackAsSaved()
        {
            var protocol = new ProtocolSettings { Name = "Changed", RunTestInCombinedView = false };
            var tymp = (TympanometrySettings)protocol.AddTest(TestType.Tympanometry);
            tymp.ProbeToneFrequency = 1000;
            tymp.PumpSpeed = PumpSpeed.Fast;
            tymp.Gradient = Gradient.Ratio;
            tymp.TympViewTerm = TympViewTerm.Admittance;
            tymp.NormativeBoxMaxVolume = 1.7;
            tymp.GraphB = true;
            // Index 0 is changed below, so this test type must come with at least one sub-reflex
            // already in its list.
            var reflex = (StandardReflexSettings)protocol.AddTest(TestType.ReflexAutoSearch);
            reflex.LevelIncrease = 10;
            reflex.TestStopCriteria = TestStopCriteria.Robust;
            reflex.SubReflexSettingsList[0].Output = Output.Contra;
            reflex.SubReflexSettingsList[0].Stimulus = Stimulus._2_kNB;
            reflex.SubReflexSettingsList[0].StartLevel = 70;
            var wideBandReflex = (WideBandReflexSettings)protocol.AddTest(TestType.WideBandReflex);
            wideBandReflex.IsReflexGrowthMode = true;
            wideBandReflex.Confirmation = Confirmation.AtNextLevel;
            wideBandReflex.WbreflexAdvancedSettings.Scale = WBRScale.mPa_150;

            ProtocolSettings loaded = SaveAndLoad(protocol);

            // Equals covers all three tests; the checks below spot-check one changed value of each
            // type.
            Assert.True(protocol.Equals(loaded));
            var loadedTymp = (TympanometrySettings)loaded.TestsList[0];
            Assert.Equal(1000, loadedTymp.ProbeToneFrequency);
            Assert.Equal(Gradient.Ratio, loadedTymp.Gradient);
            Assert.Equal(Stimulus._2_kNB, ((StandardReflexSettings)loaded.TestsList[1]).SubReflexSettingsList[0].Stimulus);
            Assert.Equal(WBRScale.mPa_150, ((WideBandReflexSettings)loaded.TestsList[2]).WbreflexAdvancedSettings.Scale);
        }

        [Fact]
        public void ATestChangedAfterSavingNoLongerEqualsTheLoadedOne()
        {
            var protocol = new ProtocolSettings { Name = "Protocol" };
            var etf = protocol.AddTest(TestType.Etf1);
            ProtocolSettings loaded = SaveAndLoad(protocol);

            ((ETF1Settings)etf).PumpSpeed = PumpSpeed.VerySlow;

            // etf still refers to the test inside protocol, so only the original has VerySlow.
            // Equals must therefore compare the pump speed to tell the two apart.
            Assert.False(protocol.Equals(loaded));
        }

        [Fact]
        public void AnEtf3TestWithItsInstructionTurnedOffNoLongerEqualsTheLoadedOne()
        {
            var protocol = new ProtocolSettings { Name = "Protocol" };
            var etf = protocol.AddTest(TestType.Etf3);
            ProtocolSettings loaded = SaveAndLoad(protocol);

            ((ETF3Settings)etf).DisplayInstruction = false;

            // As above, but the DisplayInstruction flag alone must make Equals fail.
            Assert.False(protocol.Equals(loaded));
        }

        [Fact]
        public void TheFactoryProtocolIsLoadedWithItsRegionTestAndSettings()
        {
            ProtocolSettingsHolder.Instance().LoadFromXML();

            // Exactly one loaded protocol may carry the FactoryProtocol flag.
            ProtocolSettings protocol = Assert.Single(ProtocolSettingsHolder.Instance().AllProtocols, loaded => loaded.FactoryProtocol);
            Assert.Equal("Tympanometry", protocol.Name);
            Assert.Equal(RegionCode.Default, protocol.Region);
            var tymp = Assert.IsType<TympanometrySettings>(Assert.Single(protocol.TestsList));
            Assert.Equal(TestType.Tympanometry, tymp.Testtype);
            // Factory defaults: a 226 probe tone, slow pump, and pressure swept from 200 down to
            // -400.
            Assert.Equal(226, tymp.ProbeToneFrequency);
            Assert.Equal(PumpSpeed.Slow, tymp.PumpSpeed);
            Assert.Equal(Gradient.Pressure, tymp.Gradient);
            Assert.Equal(200, tymp.StartPressure);
            Assert.Equal(-400, tymp.StopPressure);
        }

        [Fact]
        public void AUserSettingsFileThatCannotBeReadIsReportedWhenTheProtocolsAreLoaded()
        {
            using (new SettingsFolder())
            {
                // The folder is created first so that the user settings file can be written into
                // it.
                Directory.CreateDirectory(ImpDefaultValues.ModuleDataPath);
                // The elements are never closed, so reading this file must fail.
                File.WriteAllText(Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml"), "<ImpSettings><Protocol>");
                var reported = new List<Error>();
                // Kept in a variable so the same delegate is removed in finally; otherwise it
                // would stay on the singleton and collect later tests' messages.
                MessageHandler.TitanMessageEvent report = reported.Add;
                MessageHandler.Instance().TitanMessagehandlerEvent += report;
                try
                {
                    ProtocolSettingsHolder.Instance().LoadFromXML();
                }
                finally
                {
                    MessageHandler.Instance().TitanMessagehandlerEvent -= report;
                }

                Error error = Assert.Single(reported);
                // StartsWith, because the reported text begins with the resource string and may
                // carry more after it.
                Assert.StartsWith(ImpCommon.Properties.Resources.ImpUserSettingWrongFileFormat, error.messageString);
                Assert.Equal(MessagePriority.High, error.messagePriority);
            }
        }

        [Theory]
        [InlineData(Stimulus._1_kHz, Output.Ipsi, 110)]
        [InlineData(Stimulus._250_Hz, Output.Contra, 100)]
        public void ASubReflexWithoutStartAndStopLevelsStopsAtTheStimulusMaximum(Stimulus stimulus, Output output, int expected)
        {
            // The stop level is derived from these maximums, so they must be set before it is
            // read.
            StimulusDictionary.InitSimulationMaximumLevel();
            // The 60 set here is not what the getter returns. It reports the stimulus maximum for
            // the output: 110 for 1 kHz ipsi and 100 for 250 Hz contra.
            var subReflex = new SubReflexSettings(false) { Stimulus = stimulus, Output = output, StopLevel = 60 };

            Assert.Equal(expected, subReflex.StopLevel);
        }

        [Fact]
        public void AStimulusMaximumAskedForFirstIsTheStimulusOwn()
        {
            // Run through ProgramDomain.Run so that these GetMaxLevel calls are the first the
            // dictionary gets.
            ProgramDomain.Run(typeof(ImpSettingsTests), nameof(MaximumsAskedForFirst));
        }

        private static void MaximumsAskedForFirst()
        {
            // 85 for 4 kNB ipsi; 100 for 250 Hz contra, the same as the simulation maximum in the
            // test above.
            Assert.Equal(85, StimulusDictionary.GetMaxLevel(Output.Ipsi, Stimulus._4_kNB));
            Assert.Equal(100, StimulusDictionary.GetMaxLevel(Output.Contra, Stimulus._250_Hz));
        }

        /// <summary>
        /// The second step finds the protocol only by this name, so both steps must share it.
        /// </summary>
        private const string MadeInSetup = "Copy with tymp and reflex";

        [Fact]
        public void AProtocolMadeInTheProtocolSetupIsListedAgainAfterARestart()
        {
            using (new SettingsFolder())
            {
                // Both calls share one SettingsFolder scope: the first step saves through the
                // dialog, and the second reads what was saved.
                ProgramDomain.Run(typeof(ImpSettingsTests), nameof(MakeProtocolInSetup));
                ProgramDomain.Run(typeof(ImpSettingsTests), nameof(ProtocolListedAgain));
            }
        }

        private static void MakeProtocolInSetup()
        {
            using (var suite = new SuiteOnScreen())
            {
                var module = (IMPMainUI)suite.Logic.GetModuleLogic(ModuleId.Impedance);
                // The module is made current before its menu item is clicked.
                suite.Logic.ChangeModule(ModuleId.Impedance);
                // Each modal dialog the click opens goes to the callback: the setup dialog is
                // filled in, and any other dialog is accepted.
                ModalDialog.Answer(() => Field<ToolStripMenuItem>(module, "testSetupToolStripMenuItem").PerformClick(), dialog =>
                {
                    if (dialog is ProtocolSetupDialog setup)
                    {
                        // a copy of the protocol shown, named, a tympanometry and a reflex test added, saved with OK
                        Field<Button>(setup, "newButton").PerformClick();
                        setup.testComboBox.Text = MadeInSetup;
                        foreach (TestType added in new[] { TestType.Tympanometry, TestType.Reflex })
                        {
                            ListView available = Field<ListView>(setup, "testSelectionListView");
                            foreach (ListViewItem item in available.Items)
                            {
                                // Only the item whose Tag equals the wanted test type is selected,
                                // so each Add click adds just that test.
                                item.Selected = Equals(item.Tag, added);
                            }
                            Field<Button>(setup, "addButton").PerformClick();
                        }
                        // OK stores the new protocol, which the second step then reads back.
                        Field<Button>(setup, "buttonOk").PerformClick();
                    }
                    else
                    {
                        // copy the protocol shown: yes
                        dialog.AcceptButton.PerformClick();
                    }
                });
            }
        }

        private static void ProtocolListedAgain()
        {
            using (new SuiteOnScreen())
            {
                ProtocolSettings protocol = ProtocolSettingsHolder.Instance().GetProtocolSettings(MadeInSetup);
                Assert.NotNull(protocol);
                Assert.Contains(MadeInSetup, ProtocolSettingsHolder.Instance().GetNamesOfProtocols());
                // The added tests come last, in the order added: Tympanometry second to last, then
                // Reflex, which reads back as StandardReflexSettings.
                Assert.IsType<TympanometrySettings>(protocol.TestsList[protocol.TestsList.Count - 2]);
                Assert.IsType<StandardReflexSettings>(protocol.TestsList.Last());
            }
        }
    }
}
