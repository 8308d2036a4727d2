/*
 * Holds example wideband absorbance curves, one list of frequency/absorbance points per example
 * condition, read once from an embedded XML resource. Instance() creates the single object on
 * first use, and its constructor parses the resource so the lists are filled before any caller
 * gets the object. GetExampleData hands out the stored curve for a condition, while ExampleColor,
 * ExampleName and ExampleNameShort supply the colour and localized label to draw it with. A
 * resource that fails to load or parse leaves the lists empty or partly filled, and no error is
 * reported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ImpCommon
{
    public sealed class WBAExampleDataHolder
    {
        List<double> frequencies = new List<double>();
        /// <summary>
        /// Each list gathers the points of one condition in the order the XML gives them;
        /// ParseXmlFile is the only code that adds to them.
        /// </summary>
        List<XYPoint> meEffusion = new List<XYPoint>();
        List<XYPoint> otosclerosis = new List<XYPoint>();
        List<XYPoint> negativePressure = new List<XYPoint>();
        List<XYPoint> ossicularDiscontinuity = new List<XYPoint>();
        List<XYPoint> perforation = new List<XYPoint>();
        List<XYPoint> looseFit = new List<XYPoint>();
        List<XYPoint> blocked = new List<XYPoint>();

        // For locking the object
        private static object syncRoot = new object();
        // The singleton variable
        private static volatile WBAExampleDataHolder wbaExampleDataHolder = null;
        // We override the constructor to make sure noone 
        // instances it themseleveswithout using the singelton way
        private WBAExampleDataHolder()
        {
            InitDataLists();
            LoadFromXMlFile();
        }
        private void InitDataLists()
        {
        }
        /// <summary>
        /// Any exception from loading or parsing, such as an unknown Condition attribute, is
        /// swallowed here. Points parsed before the failure stay in their lists, and nothing is
        /// reported to the caller.
        /// </summary>
        private void LoadFromXMlFile()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(ImpCommon.Properties.Resources.WBAExampleData);
                this.ParseXmlFile(doc);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Walks each ExampleData element and files its FrequencyData points under the condition
        /// named in that element's Condition attribute.
        /// </summary>
        void ParseXmlFile(XmlDocument doc)
        {
            if (doc == null)
                return;

            XmlNodeList exampleNodes = ZALNERO.Common.XmlTools.XmlHelper.SelectNodes(doc.DocumentElement, "ExampleData");
            foreach (XmlElement node in exampleNodes)
            {
                string conditionString = node.GetAttribute("Condition");
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // is no WBAExampleCondition member, which ends the whole parse through the catch
                // in LoadFromXMlFile.
                WBAExampleCondition condition = (WBAExampleCondition)Enum.Parse(typeof(WBAExampleCondition), conditionString);

                XmlNodeList freqNodes = ZALNERO.Common.XmlTools.XmlHelper.SelectNodes(node, "FrequencyData");

                foreach (XmlElement el in freqNodes)
                {
                    // Points below 300 Hz are skipped before the switch, so a 250 Hz entry never
                    // reaches any list and every stored curve starts at 300 Hz or above.
                    double freq = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "Frequency", 0.0);
                    double amplitude = ZALNERO.Common.XmlTools.XmlHelper.ReadValue(el, "Absorbance", -1.0);
                    
                    //this is for backward compability with incorrect file
                    if (freq < 300)
                        continue;
                    // Conditions without a list of their own, such as UnDefined, fall to default
                    // and their points are discarded.
                    switch (condition)
                    {
                        case WBAExampleCondition.ME_Effusion:
                            this.meEffusion.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.NegativePressure:
                            this.negativePressure.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.OssicularDiscontinuity:
                            this.ossicularDiscontinuity.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.Perforation:
                            this.perforation.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.Otosclerosis:
                            this.otosclerosis.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.LooseFit:
                            this.looseFit.Add(new XYPoint(freq, amplitude));
                            break;
                        case WBAExampleCondition.Blocked:
                            this.blocked.Add(new XYPoint(freq, amplitude));
                            break;
                        default:
                            continue;
                    }
                }
            }
        }
        /// <summary>
        /// Double-checked locking: the outer check avoids the lock once the instance exists. The
        /// inner check stops two threads that both saw null from building it twice, which would
        /// also parse the XML twice.
        /// </summary>
        public static WBAExampleDataHolder Instance()
        {
            // We lock the object, for thread safety
            if (wbaExampleDataHolder == null)
            {
                lock (syncRoot)
                {
                    // Create a new instance.
                    if (wbaExampleDataHolder == null)
                        wbaExampleDataHolder = new WBAExampleDataHolder();
                }
            }
            // Just return the instance.
            return wbaExampleDataHolder;
        }
        /// <summary>
        /// Returns the stored list itself, so changes a caller makes are seen by every later
        /// caller. A known condition with no parsed data still gets an empty list, while UnDefined
        /// or any unmatched value gets null.
        /// </summary>
        public List<XYPoint> GetExampleData(WBAExampleCondition condition)
        {
            switch (condition)
            {             
                case WBAExampleCondition.ME_Effusion:
                    return this.meEffusion;
                case WBAExampleCondition.NegativePressure:
                    return this.negativePressure;
                case WBAExampleCondition.OssicularDiscontinuity:
                    return this.ossicularDiscontinuity;
                case WBAExampleCondition.Perforation:
                    return this.perforation;
                case WBAExampleCondition.Otosclerosis:
                    return this.otosclerosis;
                case WBAExampleCondition.LooseFit:
                    return this.looseFit;
                case WBAExampleCondition.Blocked:
                    return this.blocked;
                default:
                    return null;
            }
        }
            
        /// <summary>
        /// Fixed drawing colour per condition; UnDefined and any unmatched value fall back to
        /// black.
        /// </summary>
        public Color ExampleColor(WBAExampleCondition condition)
        {
            Color color = Color.Black;
            switch (condition)
            {
                case WBAExampleCondition.UnDefined:
                    color = Color.Black;
                    break;
                case WBAExampleCondition.ME_Effusion:
                    color = Color.DeepPink;
                    break;
                case WBAExampleCondition.NegativePressure:
                    color = Color.Green;
                    break;
                case WBAExampleCondition.OssicularDiscontinuity:
                    color = Color.DarkOliveGreen;
                    break;
                case WBAExampleCondition.Perforation:
                    color = Color.DarkOrchid;
                    break;
                case WBAExampleCondition.Otosclerosis:
                    color = Color.DarkCyan;
                    break;
                case WBAExampleCondition.LooseFit:
                    color = Color.DarkGoldenrod;
                    break;
                case WBAExampleCondition.Blocked:
                    color = Color.DarkOrange;
                    break;
                default:
                    color = Color.Black;
                    break;
            }
            return color;
        }
        /// <summary>
        /// Joins the localized condition string and the localized word for example with one space;
        /// UnDefined and unmatched values give an empty string.
        /// </summary>
        public string ExampleName(WBAExampleCondition condition)
        {
            string name = "";
            switch (condition)
            {
                case WBAExampleCondition.UnDefined:
                    name = "";
                    break;
                case WBAExampleCondition.ME_Effusion:
                    name = Properties.Resources.stringMEEffusion + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.NegativePressure:
                    name = Properties.Resources.stringNegativePressure + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.OssicularDiscontinuity:
                    name = Properties.Resources.stringOssicularDiscontinuity + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.Perforation:
                    name = Properties.Resources.stringPerforation + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.Otosclerosis:
                    name = Properties.Resources.stringOtosclerosis + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.LooseFit:
                    name = Properties.Resources.stringLooseFit + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.Blocked:
                    name = Properties.Resources.stringBlocked + " " + Properties.Resources.stringExample;
                    break;
                default:
                    name = "";
                    break;
            }
            return name;
        }

        /// <summary>
        /// Starts from the full label and swaps in a short condition string only for
        /// NegativePressure and OssicularDiscontinuity; every other condition keeps what
        /// ExampleName returned.
        /// </summary>
        public string ExampleNameShort(WBAExampleCondition condition)
        {
            string name = ExampleName(condition);
            switch (condition)
            {
                case WBAExampleCondition.NegativePressure:
                    name = Properties.Resources.stringNegativePressureShort + " " + Properties.Resources.stringExample;
                    break;
                case WBAExampleCondition.OssicularDiscontinuity:
                    name = Properties.Resources.stringOssicularDiscontinuityShort + " " + Properties.Resources.stringExample;
                    break;
            }
            return name;
        }
    }
}
