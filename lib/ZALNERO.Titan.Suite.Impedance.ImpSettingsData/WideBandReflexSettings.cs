/*
 * Holds the settings of the wideband reflex test and moves them to and from XML. LoadFromXML
 * checks the Test element, reads the test name, then passes the first TypeSettings child to
 * LoadSettingsFromXML. That method reads the scalar values, the advanced settings, the SubReflex
 * elements and the TestView. SaveToXML builds Test/Settings/TypeSettings/<type> and lets
 * SaveSettingsToXML write the same elements back under it. Clone and Equals work field by field,
 * so a new setting has to be added to each of these methods by hand.
 */
using System;
using System.Xml;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance.ImpSettingsData
{
    /// <summary>
    /// Settings of the wideband reflex test, stored under Settings/TypeSettings/WideBandReflex: the
    /// reflexes to run, how the levels grow and when the test stops, the advanced wideband options and
    /// what the result view shows.
    /// </summary>
    public class WideBandReflexSettings : ReflexSettings
    {
        /// <summary>
        /// These defaults equal the fallbacks LoadSettingsFromXML uses for missing elements, so a
        /// fresh object and a file that lacks those elements give the same values.
        /// </summary>
        public WideBandReflexSettings()
        {
            Testtype = TestType.WideBandReflex;
            // Load, save, Clone and Equals all call into this object without a null check, so it
            // must exist before any of them runs.
            WbreflexAdvancedSettings = new WBReflexAdvancedSettings();
            LevelIncrease = 5;
            Stopcriteria = StopCriteria.AutoStop;
            TestStopCriteria = TestStopCriteria.FixedLevel;
            Confirmation = Confirmation.None;
            ReduceNumberOfGraphsPrinted = true;
            AgeCategory = AgeCategory.Adults;
        }

        public WBReflexAdvancedSettings WbreflexAdvancedSettings { get; set; }

        public int LevelIncrease { get; set; }

        public StopCriteria Stopcriteria { get; set; }

        public TestStopCriteria TestStopCriteria { get; set; }

        public Confirmation Confirmation { get; set; }

        /// <summary>
        /// True when the levels grow from start to stop level, false for fixed intensities.
        /// </summary>
        public bool IsReflexGrowthMode { get; set; }

        /// <summary>
        /// True when the result opens on the time domain view.
        /// </summary>
        public bool ISReflexTimeDomain { get; set; }

        public bool ShowWaveformAcquisitionPanel { get; set; }

        public bool ReduceNumberOfGraphsPrinted { get; set; }

        public AgeCategory AgeCategory { get; set; }

        public override AgeCategory GetAgeCategory()
        {
            return AgeCategory;
        }

        /// <summary>
        /// Reads a Test element whose first TypeSettings child names the wideband reflex type; any other
        /// element throws.
        /// </summary>
        public override void LoadFromXML(XmlElement element)
        {
            // The type is parsed before the element name is checked. Enum.Parse throws if the
            // child's name is not a TestType member, so such input fails here rather than with
            // "Invalid input".
            Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);
            if (element.Name != "Test" || Testtype != TestType.WideBandReflex)
            {
                throw new Exception("Invalid input");
            }
            testName = XmlHelper.ReadValue(element, "TestName", "");
            LoadSettingsFromXML(XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]"));
        }

        /// <summary>
        /// Values missing from older files keep the defaults; the advanced settings are required.
        /// </summary>
        public override void LoadSettingsFromXML(XmlElement testTypeElement)
        {
            // Each read falls back to its default when the element is absent; for example, a file
            // without LevelIncrease loads 5.
            LevelIncrease = XmlHelper.ReadValue(testTypeElement, "LevelIncrease", 5);
            Stopcriteria = XmlHelper.ReadValue(testTypeElement, "StopCriteria", StopCriteria.AutoStop);
            TestStopCriteria = XmlHelper.ReadValue(testTypeElement, "TestStopCriteria", TestStopCriteria.FixedLevel);
            Confirmation = XmlHelper.ReadValue(testTypeElement, "Confirmation", Confirmation.None);
            IsReflexGrowthMode = XmlHelper.ReadValue(testTypeElement, "IsReflexGrowthMode", false);
            // The file element is spelled "IsReflexTimeDomain" even though the property is
            // ISReflexTimeDomain. Files depend on the element name, so SaveSettingsToXML must keep
            // writing that same spelling.
            ISReflexTimeDomain = XmlHelper.ReadValue(testTypeElement, "IsReflexTimeDomain", false);
            ShowWaveformAcquisitionPanel = XmlHelper.ReadValue(testTypeElement, "ShowWaveformAcquisitionPanel", false);
            ReduceNumberOfGraphsPrinted = XmlHelper.ReadValue(testTypeElement, "ReduceNumberOfGraphsPrinted", true);
            AgeCategory = XmlHelper.ReadValue(testTypeElement, "AgeCategory", AgeCategory.Adults);
            WbreflexAdvancedSettings.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "WBReflexAdvancedSettings"));

            // Clearing first makes a second load into the same object replace the sub-reflexes
            // instead of appending to them. The document order of the SubReflex elements becomes
            // the list order, which Equals compares by index.
            subReflexSettingsList.Clear();
            foreach (XmlElement node in XmlHelper.SelectNodes(testTypeElement, "SubReflex"))
            {
                var subReflexSettings = new SubReflexSettings(true);
                subReflexSettings.LoadFromXML(node);
                subReflexSettingsList.Add(subReflexSettings);
            }
            testView.LoadFromXML(XmlHelper.SelectSingleNode(testTypeElement, "TestView"));
        }

        public override void SaveToXML(XmlElement parent)
        {
            XmlElement testElement = XmlHelper.AddElement(parent, "Test");
            XmlHelper.AddElement(testElement, "TestName", testName);
            // The type element is named after Testtype, which LoadFromXML parses back. For
            // example, WideBandReflex gives Settings/TypeSettings/WideBandReflex.
            XmlElement typeElement = XmlHelper.AddElement(XmlHelper.AddElement(XmlHelper.AddElement(testElement, "Settings"), "TypeSettings"), Testtype.ToString());
            SaveSettingsToXML(typeElement);
        }

        public override void SaveSettingsToXML(XmlElement parent)
        {
            // Each element name written here must match the name LoadSettingsFromXML reads, or the
            // value falls back to its default on the next load.
            XmlHelper.WriteValue(parent, "LevelIncrease", LevelIncrease);
            XmlHelper.WriteValue(parent, "StopCriteria", Stopcriteria);
            XmlHelper.WriteValue(parent, "TestStopCriteria", TestStopCriteria);
            XmlHelper.WriteValue(parent, "Confirmation", Confirmation);
            XmlHelper.WriteValue(parent, "IsReflexGrowthMode", IsReflexGrowthMode);
            XmlHelper.WriteValue(parent, "IsReflexTimeDomain", ISReflexTimeDomain);
            XmlHelper.WriteValue(parent, "ShowWaveformAcquisitionPanel", ShowWaveformAcquisitionPanel);
            XmlHelper.WriteValue(parent, "ReduceNumberOfGraphsPrinted", ReduceNumberOfGraphsPrinted);
            XmlHelper.WriteValue(parent, "AgeCategory", AgeCategory);
            WbreflexAdvancedSettings.SaveToXML(parent);
            foreach (SubReflexSettings setting in subReflexSettingsList)
            {
                setting.SaveToXML(parent);
            }
            testView.SaveToXML(parent);
        }

        public override TestSettings Clone()
        {
            // The advanced settings are cloned rather than assigned, so the copy and the original
            // do not share that object.
            var clone = new WideBandReflexSettings
            {
                WbreflexAdvancedSettings = WbreflexAdvancedSettings.Clone(),
                LevelIncrease = LevelIncrease,
                Stopcriteria = Stopcriteria,
                TestStopCriteria = TestStopCriteria,
                Confirmation = Confirmation,
                IsReflexGrowthMode = IsReflexGrowthMode,
                ISReflexTimeDomain = ISReflexTimeDomain,
                ShowWaveformAcquisitionPanel = ShowWaveformAcquisitionPanel,
                ReduceNumberOfGraphsPrinted = ReduceNumberOfGraphsPrinted,
                AgeCategory = AgeCategory,
                TestPressure = TestPressure
            };
            // The inherited Clone overload receives the new object after the initializer has run.
            Clone(clone);
            // Each sub-reflex is cloned and appended in order, so the two lists share no items and
            // keep the same order.
            foreach (SubReflexSettings setting in subReflexSettingsList)
            {
                clone.subReflexSettingsList.Add(setting.Clone());
            }
            return clone;
        }

        /// <summary>
        /// Compares everything saved except the view; the argument must not be null.
        /// </summary>
        public override bool Equals(TestSettings obj)
        {
            // An exact type match is required, so an object of a base or derived type is never
            // equal. Calling GetType on a null argument throws.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            var settings = (WideBandReflexSettings)obj;
            // TestPressure and testView are not compared, so two settings that differ only in
            // those values count as equal.
            if (testName != settings.testName || Testtype != settings.Testtype || autoRun != settings.autoRun
                || !WbreflexAdvancedSettings.Equals(settings.WbreflexAdvancedSettings)
                || LevelIncrease != settings.LevelIncrease || Stopcriteria != settings.Stopcriteria
                || TestStopCriteria != settings.TestStopCriteria || Confirmation != settings.Confirmation
                || IsReflexGrowthMode != settings.IsReflexGrowthMode || ISReflexTimeDomain != settings.ISReflexTimeDomain
                || ShowWaveformAcquisitionPanel != settings.ShowWaveformAcquisitionPanel
                || ReduceNumberOfGraphsPrinted != settings.ReduceNumberOfGraphsPrinted || AgeCategory != settings.AgeCategory
                || subReflexSettingsList.Count != settings.subReflexSettingsList.Count)
            {
                return false;
            }
            // The counts already match at this point, so index i is valid in both lists. Order
            // matters: the same sub-reflexes in a different order compare unequal.
            for (int i = 0; i < subReflexSettingsList.Count; i++)
            {
                if (!subReflexSettingsList[i].Equals(settings.subReflexSettingsList[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
