/*
 * Holds the wideband tympanometry records of one test session for both ears, and moves them
 * between memory, the test's XML element and per-record research text files. Records enter through
 * AddNewResult or LoadFromXML and sit in one shared list. The query methods filter that list by
 * ear side, by selection state or by whether a record has absorbance data. SaveToXML writes only
 * selected records under Data/RecordedData, together with the settings and the per-ear example
 * conditions that LoadFromXML reads back from the same paths. The example-condition setters push a
 * new value into every existing record of that ear, while SaveResearchData exports each record,
 * selected or not, as a file of array assignments.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;

using ZALNERO.Common.GeneralSuiteAndModuleInterface;

using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Settings.WBT;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.Settings;
using System.Globalization;


namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// Builds on the base impedance TestData and uses its testSettings and Testtype members for the
    /// settings object, the test name, the age category and the test type.
    /// </summary>
    public class WideBandTympanometryTestData : ZALNERO.Titan.Suite.Impedance.ImpTestData.TestData
    {
        /// <summary>
        /// Every recorded matrix in insertion order; both ears share this one list and each record
        /// carries its own EarSide. Results hands out this same list, not a copy, so additions made
        /// through it are seen by every query method here.
        /// </summary>
        private readonly List<WideBandTympTestDataMatrix> results = new List<WideBandTympTestDataMatrix>();

        /// <summary>
        /// Per-ear example conditions. The two non-temporary ones are copied into matching records
        /// by their property setters, and LoadFromXML reads all four from Settings, using Normal as
        /// the default.
        /// </summary>
        private WBAExampleCondition exampleConditionLeft;
        private WBAExampleCondition exampleConditionRight;
        private WBAExampleCondition exampleConditionLeftTemp;
        private WBAExampleCondition exampleConditionRightTemp;

        /// <summary>
        /// Read from Settings/HasSelectFrequencyLicense, defaulting to true when that element is
        /// absent, and written back by SaveToXML.
        /// </summary>
        public bool HasSelectFrequencyLicense { get; set; }

        public WideBandTympanometryTestData()
            : base()
        { }
        /// <summary>
        /// Passes the test type to the base class; the parameterless form leaves the type to
        /// whatever the base constructor sets.
        /// </summary>
        public WideBandTympanometryTestData(TestType type)
            : base(type)
        { }

        public List<WideBandTympTestDataMatrix> Results {
            get { return results; }
        }

        /// <summary>
        /// Returns the most recently added record. On an empty list the index is -1 and the List
        /// indexer throws ArgumentOutOfRangeException, so callers need at least one result.
        /// </summary>
        public WideBandTympTestDataMatrix LastResultData()
        {
           return results[results.Count - 1];
        }

        /// <summary>
        /// Returns the first selected record whose EarSide equals side exactly, or null when there
        /// is none. Passing Both matches only records stored with side Both, not left or right
        /// ones.
        /// </summary>
        public WideBandTympTestDataMatrix GetSelectedData(EarSide side)
        {
            foreach (WideBandTympTestDataMatrix data in results)
            {
                if (data.EarSide == side && data.IsSelected())
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// A record counts as wideband data only when it holds absorbance values. Both accepts a
        /// record of any ear, while Left or Right also requires that ear.
        /// </summary>
        public virtual bool HasWideBandData(EarSide side, WideBandTympTestDataMatrix data)
        {
            if (side == EarSide.Both)
            {
                return data.AbsorbanceCount > 0;
            }
            return data.EarSide == side && data.AbsorbanceCount > 0;
        }

        /// <summary>
        /// True if data exists and there is more than one point.
        /// </summary>
        public override bool HasData(EarSide side)
        {
            foreach (WideBandTympTestDataMatrix data in results)
            {
                // Side Both accepts records of either ear, Right accepts only right records and
                // Left only left ones. A record whose EarSide is neither Left nor Right never
                // matches here.
                if ((data.EarSide == EarSide.Right && side != EarSide.Left) ||
                    (data.EarSide == EarSide.Left && side != EarSide.Right))
                {
                    if (data.Pressures.Count > 1)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Appends without touching the record's Condition, so a record added after an
        /// ExampleCondition setter ran keeps whatever condition it already had.
        /// </summary>
        public void AddNewResult(WideBandTympTestDataMatrix newData)
        {

            results.Add(newData);

        }

        public override void LoadFromXML(XmlElement element)
        {
            // Clears first, so if any later step throws, the object is left with no results rather
            // than the previous ones.
            results.Clear();
            // Only an element named Test is accepted; every path below is relative to it.
            if (element == null || element.Name != "Test")
                throw new Exception("Invalid input");

            // The test type is the name of the first child of Settings/TypeSettings, which
            // SaveToXML writes as the settings' Testtype name. Enum.Parse throws if that name is
            // not a TestType member.
            Testtype = (TestType)Enum.Parse(typeof(TestType), XmlHelper.SelectSingleNode(element, "Settings/TypeSettings/*[1]").Name);
            // A missing condition element falls back to Normal, and a missing license flag falls
            // back to true.
            exampleConditionLeft = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionLeft", WBAExampleCondition.Normal);
            exampleConditionRight = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionRight", WBAExampleCondition.Normal);
            exampleConditionLeftTemp = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionLeftTemporary", WBAExampleCondition.Normal);
            exampleConditionRightTemp = XmlHelper.ReadValue<WBAExampleCondition>(element, "Settings/ExampleConditionRightTemporary", WBAExampleCondition.Normal);
            HasSelectFrequencyLicense = XmlHelper.ReadValue<bool>(element, "Settings/HasSelectFrequencyLicense", true);

            XmlNodeList nodes = XmlHelper.SelectNodes(element, "Data/RecordedData");

            // When recorded data is present, the settings are rebuilt and reloaded once per
            // RecordedData node. Without it, the else branch still loads the settings, so the test
            // name and configuration survive a session with no recordings.
            if (nodes.Count > 0)
            {
                foreach (XmlNode nodeField in nodes)
                {
                    // A fresh settings object is created only for wideband tympanometry; for other
                    // types, any settings already held by the base are reused.
                    if (Testtype == TestType.WideBandTympanometry)
                    {
                        this.testSettings = new WideBandTympanometrySettings();
                    }


                    if (testSettings != null)
                    {

                        // The test name comes from the Test element's own TestName child, not from
                        // the RecordedData node.
                        testSettings.TestName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
                        testSettings.LoadFromXML(element);
                    }

                    // Each Measured child becomes one record, appended in document order.
                    foreach (XmlElement el in XmlHelper.SelectNodes((XmlElement)nodeField, "Measured"))
                    {
                        WideBandTympTestDataMatrix point = new WideBandTympTestDataMatrix();
                        point.LoadFromXML(el);
                        // After each add, the settings take that record's age category. With
                        // several records, the last one loaded therefore decides the category that
                        // other code, such as SaveResearchData, sees.
                        results.Add(point);


                        ((WideBandTympanometrySettings)(testSettings)).AgeCategory = (point.AgeCategory);

                    }
                }
            }
            else
            {
                if (Testtype == TestType.WideBandTympanometry)
                {
                    this.testSettings = new WideBandTympanometrySettings();
                }

                if (testSettings != null)
                {
                    testSettings.TestName = XmlHelper.SelectSingleNode(element, "TestName").InnerText;
                    testSettings.LoadFromXML(element);
                }
            }
        }

        public override void SaveToXML(XmlElement parent)
        {
            XmlElement testData;

            // Data/RecordedData is always created, even when no settings are written or no record
            // is selected.
            XmlElement data = XmlHelper.AddElement(parent, "Data");
            testData = XmlHelper.AddElement(data, "RecordedData");

            // Settings are written only when both the settings object and its view exist;
            // otherwise only an empty TestName element is written.
            if (testSettings != null && testSettings.testView != null)
            {
                XmlHelper.AddElement(parent, "TestName", testSettings.TestName);

                XmlElement settings = XmlHelper.AddElement(parent, "Settings");
                XmlElement typeSettings = XmlHelper.AddElement(settings, "TypeSettings");

                XmlElement genericsettings = XmlHelper.AddElement(typeSettings, testSettings.Testtype.ToString());

                testSettings.SaveSettingsToXML(genericsettings);

                XmlHelper.WriteValue(settings, "ExampleConditionLeft", exampleConditionLeft);
                XmlHelper.WriteValue(settings, "ExampleConditionRight", exampleConditionRight);
                XmlHelper.WriteValue(settings, "ExampleConditionLeftTemporary", exampleConditionLeft);
                XmlHelper.WriteValue(settings, "ExampleConditionRightTemporary", exampleConditionRight);
                XmlHelper.WriteValue(settings, "HasSelectFrequencyLicense", HasSelectFrequencyLicense);
                // XmlNode.Clone makes a deep copy, so a full copy of the finished Settings element
                // also goes inside RecordedData while the original stays under parent.
                testData.AppendChild(settings.Clone());
            }
            else
            {
                XmlHelper.AddElement(parent, "TestName", "");
            }

            // Only selected records are written, so unselected ones are not present after the next
            // load.
            foreach (WideBandTympTestDataMatrix data1 in results)
            {
                if (data1.IsSelected())
                {
                    XmlElement measured = XmlHelper.AddElement(testData, "Measured");
                    data1.SaveToXML(measured);
                }
            }

        }

        public override void SaveTempToXML(XmlElement parent)
        {
            // Does nothing for a null parent.
            if (parent != null)
            {
                // Existing temporary elements are removed before writing, so repeated saves to the
                // same parent do not pile up copies.
                XmlElement leftElement = XmlHelper.SelectSingleNode(parent, "ExampleConditionLeftTemporary");

                if (leftElement != null)
                {
                    parent.RemoveChild(leftElement);
                }
                XmlElement rightElement = XmlHelper.SelectSingleNode(parent, "ExampleConditionRightTemporary");

                if (rightElement != null)
                {
                    parent.RemoveChild(rightElement);
                }
                XmlHelper.WriteValue(parent, "ExampleConditionLeftTemporary", exampleConditionLeft);
                XmlHelper.WriteValue(parent, "ExampleConditionRightTemporary", exampleConditionRight);
            }

        }

        public override void SaveResearchData(string dateString, SELDAVEX.Common.DatabaseInterface.IPatient client)
        {
            // en-US formatting makes the decimal separator a point whatever the machine culture,
            // so the numbers in the file have one fixed form.
            System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");

            string directory = @"c:\WBT";

            // Writes one output file per record, in list order, whether the record is selected or
            // not.
            for (int k = 0; k < results.Count; k++)
            {

                // The name is built from the record's ear and dateString, with ':' and '-' turned
                // into '_'. For example, ear Left and dateString "x-y:z" give WB3DT_Left_x_y_z.
                // The same name is used after File_ in the file name and as the prefix of every
                // assignment in the file.
                string filename = "WB3DT_" + GetWideBandTestDataLine(k).EarSide + "_" + dateString;
                filename = filename.Replace(":", "_");
                filename = filename.Replace("-", "_");

                // The false argument replaces any existing file of that name instead of appending
                // to it.
                StreamWriter SW = new StreamWriter(directory + "\\File_" + filename + ".m", false);

                int i;
                // Vector fields are written with pressureCount or freqCount entries, so each
                // export needs at least one pressure and one frequency. The last entry of each
                // vector is written outside its loop, which closes the bracket without a trailing
                // comma.
                int pressureCount = GetWideBandTestDataLine(k).Pressures.Count;
                int freqCount = GetWideBandTestDataLine(k).Frequencies.Count;

                SW.WriteLine(filename + ".EAR_SIDE = '" + GetWideBandTestDataLine(k).EarSide.ToString() + "'");

                // Each entry before the last ends with ", " and a line break, so a vector of
                // values p0, p1, p2 comes out as three lines ending in "p2];".
                SW.Write(filename + ".PRESSURE = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Pressures[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Pressures[pressureCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".FREQ = [");
                for (i = 0; i < freqCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Frequencies[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Frequencies[freqCount - 1].ToString(culture) + "];\n");

                // Absorbances is indexed [pressure][frequency], giving one bracketed row per
                // pressure with rows separated by commas. With 2 pressures and 3 frequencies, the
                // loop writes [[a, b, c], then [d, e, f] and then the closing ];.
                SW.Write(filename + ".ABSORBANCE = [");
                for (i = 0; i < pressureCount; ++i)
                {
                    SW.Write("[");
                    for (int j = 0; j < freqCount - 1; j++)
                        SW.Write(GetWideBandTestDataLine(k).Absorbances[i][j].ToString(culture) + ", ");

                    if (i == pressureCount - 1)
                        SW.Write(GetWideBandTestDataLine(k).Absorbances[i][freqCount - 1].ToString(culture) + "]\n");
                    else
                        SW.Write(GetWideBandTestDataLine(k).Absorbances[i][freqCount - 1].ToString(culture) + "], \n");
                }

                SW.Write("];\n");

                SW.WriteLine(filename + ".EQUIVALENT_EAR_VOLUME = " + GetWideBandTestDataLine(k).EarVolume.ToString(culture));
                SW.WriteLine(filename + ".RESONANCE_FREQUENCY = " + GetWideBandTestDataLine(k).ResonanceFrequency.ToString(culture));
                SW.WriteLine(filename + ".PEAK_PRESSURE = " + GetWideBandTestDataLine(k).PeakPressure.ToString(culture));

                // Per-frequency blocks follow for 226, 678, 800 and 1000 Hz. Each holds a
                // pressure-long Y vector and a pressure-long phase vector, then the scalar values
                // from the matching WbtValues object.
                SW.Write(filename + ".TYMP_Y_226_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Compliance226Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Compliance226Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".TYMP_PHASE_226_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Phase226Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Phase226Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.WriteLine(filename + ".COMPLIANCE_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.Compliance.ToString(culture));
                SW.WriteLine(filename + ".GRADIENT_TYPE_226_Hz = '" + GetWideBandTestDataLine(k).WbtValues226Hz.Gradient + "'");
                // Only one gradient value is written, chosen by the Gradient type: Pressure writes
                // PressureGradient, Volume writes VolumeGradient, and any other value writes
                // RatioGradient. The same rule repeats in every block below.
                if (GetWideBandTestDataLine(k).WbtValues226Hz.Gradient == Gradient.Pressure)
                {
                    SW.WriteLine(filename + ".GRADIENT_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.PressureGradient.ToString(culture));
                }
                else if (GetWideBandTestDataLine(k).WbtValues226Hz.Gradient == Gradient.Volume)
                {
                    SW.WriteLine(filename + ".GRADIENT_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.VolumeGradient.ToString(culture));
                }
                else
                {
                    SW.WriteLine(filename + ".GRADIENT_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.RatioGradient.ToString(culture));
                }
                SW.WriteLine(filename + ".PEAK_PRESSURE_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.TympPeakPressure.ToString(culture));
                SW.WriteLine(filename + ".VOLUME_226_Hz = " + GetWideBandTestDataLine(k).WbtValues226Hz.Volume.ToString(culture));

                SW.Write(filename + ".TYMP_Y_678_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Compliance678Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Compliance678Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".TYMP_PHASE_678_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Phase678Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Phase678Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.WriteLine(filename + ".COMPLIANCE_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.Compliance.ToString(culture));
                SW.WriteLine(filename + ".GRADIENT_TYPE_678_Hz = '" + GetWideBandTestDataLine(k).WbtValues678Hz.Gradient + "'");
                if (GetWideBandTestDataLine(k).WbtValues678Hz.Gradient == Gradient.Pressure)
                {
                    SW.WriteLine(filename + ".GRADIENT_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.PressureGradient.ToString(culture));
                }
                else if (GetWideBandTestDataLine(k).WbtValues678Hz.Gradient == Gradient.Volume)
                {
                    SW.WriteLine(filename + ".GRADIENT_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.VolumeGradient.ToString(culture));
                }
                else
                {
                    SW.WriteLine(filename + ".GRADIENT_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.RatioGradient.ToString(culture));
                }
                SW.WriteLine(filename + ".PEAK_PRESSURE_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.TympPeakPressure.ToString(culture));
                SW.WriteLine(filename + ".VOLUME_678_Hz = " + GetWideBandTestDataLine(k).WbtValues678Hz.Volume.ToString(culture));

                SW.Write(filename + ".TYMP_Y_800_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Compliance800Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Compliance800Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".TYMP_PHASE_800_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Phase800Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Phase800Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.WriteLine(filename + ".COMPLIANCE_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.Compliance.ToString(culture));
                SW.WriteLine(filename + ".GRADIENT_TYPE_800_Hz = '" + GetWideBandTestDataLine(k).WbtValues800Hz.Gradient + "'");
                if (GetWideBandTestDataLine(k).WbtValues800Hz.Gradient == Gradient.Pressure)
                {
                    SW.WriteLine(filename + ".GRADIENT_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.PressureGradient.ToString(culture));
                }
                else if (GetWideBandTestDataLine(k).WbtValues800Hz.Gradient == Gradient.Volume)
                {
                    SW.WriteLine(filename + ".GRADIENT_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.VolumeGradient.ToString(culture));
                }
                else
                {
                    SW.WriteLine(filename + ".GRADIENT_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.RatioGradient.ToString(culture));
                }
                SW.WriteLine(filename + ".PEAK_PRESSURE_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.TympPeakPressure.ToString(culture));
                SW.WriteLine(filename + ".VOLUME_800_Hz = " + GetWideBandTestDataLine(k).WbtValues800Hz.Volume.ToString(culture));

                SW.Write(filename + ".TYMP_Y_1000_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Compliance1000Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Compliance1000Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".TYMP_PHASE_1000_Hz = [");
                for (i = 0; i < pressureCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).Phase1000Hz[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).Phase1000Hz[pressureCount - 1].ToString(culture) + "];\n");

                SW.WriteLine(filename + ".COMPLIANCE_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.Compliance.ToString(culture));
                SW.WriteLine(filename + ".GRADIENT_TYPE_1000_Hz = '" + GetWideBandTestDataLine(k).WbtValues1000Hz.Gradient + "'");
                if (GetWideBandTestDataLine(k).WbtValues1000Hz.Gradient == Gradient.Pressure)
                {
                    SW.WriteLine(filename + ".GRADIENT_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.PressureGradient.ToString(culture));
                }
                else if (GetWideBandTestDataLine(k).WbtValues1000Hz.Gradient == Gradient.Volume)
                {
                    SW.WriteLine(filename + ".GRADIENT_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.VolumeGradient.ToString(culture));
                }
                else
                {
                    SW.WriteLine(filename + ".GRADIENT_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.RatioGradient.ToString(culture));
                }
                SW.WriteLine(filename + ".PEAK_PRESSURE_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.TympPeakPressure.ToString(culture));
                SW.WriteLine(filename + ".VOLUME_1000_Hz = " + GetWideBandTestDataLine(k).WbtValues1000Hz.Volume.ToString(culture));

                // This choice follows the settings' age category, not the record's. Infant,
                // YoungChild and OlderChild use Absorbance795To2K and WbtValuesChild, and every
                // other category uses Absorbance226To2K and WbtValuesAdult. Both branches write
                // the same field names, so readers of the file cannot tell from the names which
                // branch was used.
                if (this.testSettings.GetAgeCategory() == AgeCategory.Infant
                    || this.testSettings.GetAgeCategory() == AgeCategory.YoungChild
                    || this.testSettings.GetAgeCategory() == AgeCategory.OlderChild)
                {
                    SW.Write(filename + ".TYMP_ABSORBANCE = [");
                    for (i = 0; i < pressureCount - 1; ++i)
                        SW.WriteLine(GetWideBandTestDataLine(k).Absorbance795To2K[i].ToString(culture) + ", ");
                    SW.Write(GetWideBandTestDataLine(k).Absorbance795To2K[pressureCount - 1].ToString(culture) + "];\n");

                    SW.WriteLine(filename + ".COMPLIANCE_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.Compliance.ToString(culture));
                    SW.WriteLine(filename + ".GRADIENT_TYPE_ABSORBANCE = '" + GetWideBandTestDataLine(k).WbtValuesChild.Gradient + "'");
                    if (GetWideBandTestDataLine(k).WbtValuesChild.Gradient == Gradient.Pressure)
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.PressureGradient.ToString(culture));
                    }
                    else if (GetWideBandTestDataLine(k).WbtValuesChild.Gradient == Gradient.Volume)
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.VolumeGradient.ToString(culture));
                    }
                    else
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.RatioGradient.ToString(culture));
                    }
                    SW.WriteLine(filename + ".PEAK_PRESSURE_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.TympPeakPressure.ToString(culture));
                    SW.WriteLine(filename + ".VOLUME_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesChild.Volume.ToString(culture));
                }
                else
                {
                    SW.Write(filename + ".TYMP_ABSORBANCE = [");
                    for (i = 0; i < pressureCount - 1; ++i)
                        SW.WriteLine(GetWideBandTestDataLine(k).Absorbance226To2K[i].ToString(culture) + ", ");
                    SW.Write(GetWideBandTestDataLine(k).Absorbance226To2K[pressureCount - 1].ToString(culture) + "];\n");

                    SW.WriteLine(filename + ".COMPLIANCE_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.Compliance.ToString(culture));
                    SW.WriteLine(filename + ".GRADIENT_TYPE_ABSORBANCE = '" + GetWideBandTestDataLine(k).WbtValuesAdult.Gradient + "'");
                    if (GetWideBandTestDataLine(k).WbtValuesAdult.Gradient == Gradient.Pressure)
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.PressureGradient.ToString(culture));
                    }
                    else if (GetWideBandTestDataLine(k).WbtValuesAdult.Gradient == Gradient.Volume)
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.VolumeGradient.ToString(culture));
                    }
                    else
                    {
                        SW.WriteLine(filename + ".GRADIENT_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.RatioGradient.ToString(culture));
                    }
                    SW.WriteLine(filename + ".PEAK_PRESSURE_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.TympPeakPressure.ToString(culture));
                    SW.WriteLine(filename + ".VOLUME_ABSORBANCE = " + GetWideBandTestDataLine(k).WbtValuesAdult.Volume.ToString(culture));
                }

                // These two vectors have one entry per frequency, unlike the pressure-long vectors
                // above.
                SW.Write(filename + ".ABS_PEAK = [");
                for (i = 0; i < freqCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).AbsorbancePeakPressure[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).AbsorbancePeakPressure[freqCount - 1].ToString(culture) + "];\n");

                SW.Write(filename + ".ABS_AMBIENT = [");
                for (i = 0; i < freqCount - 1; ++i)
                    SW.WriteLine(GetWideBandTestDataLine(k).AbsorbanceZeroPressure[i].ToString(culture) + ", ");
                SW.Write(GetWideBandTestDataLine(k).AbsorbanceZeroPressure[freqCount - 1].ToString(culture) + "];\n");
                // Closing flushes the file; each loop pass opens and closes its own writer.
                SW.Close();
            }

        }

        /// <summary>
        /// Searches only records that have absorbance data for the side and returns the first
        /// selected one's PeakPressure. It returns NaN when none is selected, so callers must test
        /// the result with double.IsNaN, since NaN never compares equal to itself.
        /// </summary>
        public double GetPeakPressure(EarSide side)
        {
            foreach (WideBandTympTestDataMatrix data in GetWideBandTestDataLine(side))
                if (data.IsSelected())
                    return data.PeakPressure;

            return double.NaN;
        }

        /// <summary>
        /// Returns the records with absorbance data for the side, in list order. Both takes any
        /// ear, while Right or Left takes that ear only. Each record is added at most once: a
        /// record has one EarSide, and when the Both check fails for lack of absorbance, the
        /// per-ear checks fail too.
        /// </summary>
        public List<WideBandTympTestDataMatrix> GetWideBandTestDataLine(EarSide earSide)
        {
            List<WideBandTympTestDataMatrix> ts = new List<WideBandTympTestDataMatrix>();

            foreach (WideBandTympTestDataMatrix data in results)
            {
                if (earSide == EarSide.Both && HasWideBandData(EarSide.Both, data))
                {
                    ts.Add(data);
                }
                else
                {
                    if (earSide != EarSide.Left && HasWideBandData(EarSide.Right, data))
                    {
                        ts.Add(data);
                    }
                    if (earSide != EarSide.Right && HasWideBandData(EarSide.Left, data))
                    {
                        ts.Add(data);
                    }
                }
            }
            return ts;
        }

        /// <summary>
        /// Uses an exact EarSide match with no absorbance or selection filter, so Both returns only
        /// records stored as Both.
        /// </summary>
        public List<WideBandTympTestDataMatrix> GetAllWbtDataLines(EarSide earSide)
        {
            List<WideBandTympTestDataMatrix> ts = new List<WideBandTympTestDataMatrix>();

            foreach (WideBandTympTestDataMatrix data in results)
            {
                if (data.EarSide == earSide)
                {
                    ts.Add(data);
                }
            }
            return ts;
        }


        /// <summary>
        /// Out-of-range indexes, negatives included, give null instead of an exception.
        /// SaveResearchData reads every record through this overload.
        /// </summary>
        public WideBandTympTestDataMatrix GetWideBandTestDataLine(int index)
        {
            if (results.Count <= index ||
                index < 0)
                return null;
            return results[index];
        }


        /// <summary>
        /// Setting the value also writes it into the Condition of every left record already in the
        /// list; reading returns only the stored field.
        /// </summary>
        public WBAExampleCondition ExampleConditionLeft
        {
            get { return exampleConditionLeft; }
            set
            {
                exampleConditionLeft = value;
                foreach (WideBandTympTestDataMatrix data in results)
                {
                    if (data.EarSide == EarSide.Left)
                    {
                        data.Condition = exampleConditionLeft;
                    }
                }
            }
        }

        /// <summary>
        /// Same as the left setter, applied to right records only.
        /// </summary>
        public WBAExampleCondition ExampleConditionRight
        {
            get { return exampleConditionRight; }
            set
            {
                exampleConditionRight = value;
                foreach (WideBandTympTestDataMatrix data in results)
                {
                    if (data.EarSide == EarSide.Right)
                    {
                        data.Condition = exampleConditionRight;
                    }
                }
            }
        }

        /// <summary>
        /// The temporary conditions are only stored; unlike the non-temporary ones, they are never
        /// pushed into any record.
        /// </summary>
        public WBAExampleCondition ExampleConditionLeftTemporary
        {
            get { return exampleConditionLeftTemp; }
            set
            {
                exampleConditionLeftTemp = value;
            }
        }

        public WBAExampleCondition ExampleConditionRightTemporary
        {
            get { return exampleConditionRightTemp; }
            set
            {
                exampleConditionRightTemp = value;
            }
        }


    }
}
