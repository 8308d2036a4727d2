/*
 * Keeps one shared holder, obtained through Instance, that stores norm-data sets keyed by age and
 * pressure category and hands out their low and high curves per range. SetSettingsPath fixes the
 * norm-data folder and runs LoadDefault, which makes sure the built-in data file exists before
 * LoadSettings loads the file the user selected. LoadFromXMlFile loads a chosen file and its
 * research report instead. Every XML route goes through ParseXmlFile, which reads the points,
 * smooths each curve and appends the result to normDataSets. SaveToXml writes sets back in the
 * same element layout, and ActiveNormData replaces the list outright.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon;
using ImpCommon.Properties;
using XmlHelper = ZALNERO.Common.XmlTools.XmlHelper;

namespace ImpCommon.NormData
{
    public sealed class WBANormDataHolder
    {
        /// <summary>
        /// Research counts for the loaded file; among the loaders here only LoadFromXMlFile
        /// refreshes it from XML.
        /// </summary>
        public WBANormDataReport WbaReport { get; set; } = new WBANormDataReport();

        private static readonly object syncRoot = new object();
        /// <summary>
        /// Marked volatile so the unlocked null check in Instance reads the assigned holder without
        /// taking the lock.
        /// </summary>
        private static volatile WBANormDataHolder _wbaNormDataHolder;
        /// <summary>
        /// The getters search this list in order. ParseXmlFile only appends to it, and
        /// LoadFromXMlFile is the only loader that clears it first.
        /// </summary>
        private List<WBANormDataSet> normDataSets = new List<WBANormDataSet>();

        /// <summary>
        /// Private, so Instance is the only way to obtain a holder.
        /// </summary>
        private WBANormDataHolder()
        {
      
        }

        /// <summary>
        /// Replaces the current sets with those in the file and reloads WbaReport from the same
        /// root element, reporting any failure in a message box rather than throwing.
        /// </summary>
        public void LoadFromXMlFile(string file, IWin32Window window)
        {
            normDataSets.Clear();

            var doc = XmlHelper.CreateDocument("WBANormDataList");
            try
            {
                doc.Load(file);
                ParseXmlFile(doc);
                WbaReport.LoadFromXml(doc.DocumentElement);
            }
            catch (Exception e)
            {
                // An unknown category name or malformed XML also ends up here. Sets parsed before
                // the failure stay in normDataSets, and if parsing failed the report keeps its
                // previous values.
                ImpConstants.IMPMessageBox(window, Resources.String_LoadNormDataError + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
          
        }

        public void SetSettingsPath(string path)
        {
            // The path is joined without a separator, so the argument must already end with one,
            // e.g. "C:\\Data\\" gives "C:\\Data\\IMP\\NormData\\".
            NormDataPath = path + "IMP\\NormData\\";
            LoadDefault();
        }

        /// <summary>
        /// inicializace normData Lui sandfordem v pripade ze uziv jeste nemela normData
        /// a odchyceni pripadu pokud by si pohrabal v settings file 
        /// </summary>
        public void LoadDefault()
        {
            if (!Directory.Exists(NormDataPath))
            {
                Directory.CreateDirectory(NormDataPath);
            }
            // The built-in data is written out once under the resource-named file, so LoadSettings
            // can always fall back to that file when the selected one is missing.
            if (!File.Exists(NormDataPath + Resources.LiuSanfordNorms + ".xml"))
            {
                var doc = new XmlDocument();
                doc.LoadXml(Resources.WBANormData);
                doc.Save(NormDataPath + Resources.LiuSanfordNorms + ".xml");
            }

            LoadSettings();
        }

        /// <summary>
        /// Parses the XML embedded in resources and appends its sets; the existing list is not
        /// cleared first.
        /// </summary>
        public void LoadLuiSandford()
        {
            var doc = new XmlDocument();
            doc.LoadXml(Resources.WBANormData);
            ParseXmlFile(doc);
        }

        /// <summary>
        /// Delegates to a fresh WBAResearchDataHolder, so this holder's own sets and WbaReport are
        /// left untouched.
        /// </summary>
        public List<WBANormDataSet> CreateNormdataFromResearch(string path, out WBANormDataReport report)
        {
            WBAResearchDataHolder holder = new WBAResearchDataHolder();
            return holder.ReadResearchFiles(path, out report);
        }

        /// <summary>
        /// Builds one AgeCategory/PressureCategory pair per set, and a Range child for each bound
        /// pair that has points. Enum ToString writes member names such as "_90_10", which is the
        /// form Enum.Parse in ParseXmlFile reads back.
        /// </summary>
        public XmlDocument SaveToXml(List<WBANormDataSet> datalist)
        {
            XmlDocument doc = XmlHelper.CreateDocument("WBANormDataList");

            foreach (WBANormDataSet set in datalist)
            {
                var ageElement = XmlHelper.AddElement(doc.DocumentElement, "AgeCategory");
                XmlHelper.AddAttribute(ageElement, "Category", set.Age.ToString());
                var pressureElement = XmlHelper.AddElement(ageElement, "PressureCategory");
                XmlHelper.AddAttribute(pressureElement, "Category", set.Pressure.ToString());

                // A range is written only when its low and high lists are equally long and not
                // empty, because the loop indexes both lists with the same i.
                if ((set.Level10.Count == set.Level90.Count) && (set.Level10.Count > 0))
                {
                    var  wbarange = XmlHelper.AddElement(pressureElement, "Range");
                    XmlHelper.AddAttribute(wbarange, "Percent", WBANormDataRange._90_10.ToString());

                    for (int i = 0; i < set.Level10.Count; i++)
                    {
                        var element = XmlHelper.AddElement(wbarange, "FrequencyData");
                        XmlHelper.AddElement(element, "Frequency",set.Level10[i].X.ToString(CultureInfo.InvariantCulture));
                        // Levels are rounded to 7 decimals while Frequency is written unrounded;
                        // InvariantCulture keeps a '.' decimal point whatever the user's locale
                        // is.
                        XmlHelper.AddElement(element, "LowLevel", Math.Round(set.Level10[i].Y, 7).ToString(CultureInfo.InvariantCulture));
                        XmlHelper.AddElement(element, "HighLevel", Math.Round(set.Level90[i].Y, 7).ToString(CultureInfo.InvariantCulture));
                    }
                }

                // Same rule for the 95–5 pair as for the 90–10 pair above.
                if ((set.Level05.Count == set.Level95.Count) && set.Level95.Count > 0)
                {
                    var wbarange = XmlHelper.AddElement(pressureElement, "Range");
                    XmlHelper.AddAttribute(wbarange, "Percent", WBANormDataRange._95_5.ToString());

                    for (int i = 0; i < set.Level05.Count; i++)
                    {
                        var element = XmlHelper.AddElement(wbarange, "FrequencyData");
                        XmlHelper.AddElement(element, "Frequency", set.Level05[i].X.ToString(CultureInfo.InvariantCulture));
                        XmlHelper.AddElement(element, "LowLevel", Math.Round(set.Level05[i].Y, 7).ToString(CultureInfo.InvariantCulture));
                        XmlHelper.AddElement(element, "HighLevel", Math.Round(set.Level95[i].Y, 7).ToString(CultureInfo.InvariantCulture));
                    }
                }

            }

            return doc;
        }

        private void LoadSettings()
        {
            // Needs NormDataPath to be set already, which SetSettingsPath does before it reaches
            // this method.
            string path = Path.Combine(ImpDefaultValues.ModuleDataPath, "ImpUserSettings.xml");
            
            if (!File.Exists(path))
            {
                // With no user settings file, the embedded data is parsed directly and no file is
                // read.
                LoadLuiSandford();
                return;
            }
            
            XmlDocument doc = XmlHelper.CreateDocument("IMPSettings");
            doc.Load(path);
            var node = XmlHelper.SelectSingleNode(doc.DocumentElement, "Settings");

            string normData = XmlHelper.ReadValue(node, "SelectedWBANormData", "");

            // An empty selection, or a selection whose file no longer exists, falls back to the
            // built-in file that LoadDefault wrote.
            if (normData.Length == 0 || File.Exists(NormDataPath + normData + ".xml") == false)
            {
                normData = Resources.LiuSanfordNorms;

            }
            var normDataDoc = XmlHelper.CreateDocument("WBANormDataList");
            normDataDoc.Load(NormDataPath +normData + ".xml");
            ParseXmlFile(normDataDoc);
        }

        /// <summary>
        /// For each age and pressure pair it collects low and high points per range, smooths them
        /// and appends one WBANormDataSet. Because every load smooths, sets that were loaded and
        /// then saved through SaveToXml are smoothed again when read back.
        /// </summary>
        private void ParseXmlFile(XmlDocument doc)
        {
            if (doc == null)
            {
                return;
            }
            foreach (XmlElement ageNode in XmlHelper.SelectNodes(doc.DocumentElement, "AgeCategory"))
            {
                string ageString = ageNode.GetAttribute("Category");
                // Enum.Parse throws on an unknown or empty category. LoadFromXMlFile reports this
                // error; other callers let it escape.
                AgeCategory ageCategory = ((AgeCategory)Enum.Parse(typeof(AgeCategory), ageString));                               

                foreach (XmlElement pressureNode in XmlHelper.SelectNodes(ageNode, "PressureCategory"))
                {
                    string pressureString = pressureNode.GetAttribute("Category");                                       
                    PressureCategory pressureCategory = ((PressureCategory)Enum.Parse(typeof(PressureCategory), pressureString));

                    var ranges = XmlHelper.SelectNodes(pressureNode, "Range");

                    // A PressureCategory with no Range children still adds a set, with empty lists
                    // and Age and Pressure left at their default values, since these are assigned
                    // only inside the range loop.
                    var normDataSet = new WBANormDataSet();

                    foreach (XmlElement range in ranges)
                    {
                        string rangeString = range.GetAttribute("Percent");                        
                        WBANormDataRange wbarange = ((WBANormDataRange)Enum.Parse(typeof(WBANormDataRange), rangeString));

                        var dataList = XmlHelper.SelectNodes(range, "FrequencyData");
                        normDataSet.Age = ageCategory;
                        normDataSet.Pressure = pressureCategory;
                        foreach (XmlElement dataNode in dataList)
                        {
                            var dataPointLow = new XYPoint();
                            var dataPointHigh = new XYPoint();

                            // A missing Frequency, LowLevel or HighLevel element reads as 0. The
                            // high point shares the low point's frequency.
                            dataPointLow.X = XmlHelper.ReadValue<double>(dataNode, "Frequency", 0);
                            dataPointHigh.X = dataPointLow.X;

                            dataPointLow.Y = XmlHelper.ReadValue<double>(dataNode, "LowLevel", 0);
                            dataPointHigh.Y = XmlHelper.ReadValue<double>(dataNode, "HighLevel", 0);

                            // Points under any other parsed range value are read but not stored.
                            if (wbarange == WBANormDataRange._90_10)
                            {
                                normDataSet.Level10.Add(dataPointLow);
                                normDataSet.Level90.Add(dataPointHigh);
                            }
                            else if (wbarange == WBANormDataRange._95_5)
                            {
                                normDataSet.Level05.Add(dataPointLow);
                                normDataSet.Level95.Add(dataPointHigh);
                            }
                        }

                    }


                    // Weights 5,12,15,12,5 are centred on the current point, so near the ends the
                    // window is truncated. At i = 0 the window is elements 0..2 weighted 15,12,5,
                    // which gives element 0 the most weight.
                    double[] smoothWeight = { 5, 12, 15, 12, 5 };
                    // The copies are taken before any list is overwritten, so each smoothed value
                    // depends only on raw neighbours.
                    var raw10 = new List<XYPoint>(normDataSet.Level10);
                    var raw90 = new List<XYPoint>(normDataSet.Level90);
                    var raw05 = new List<XYPoint>(normDataSet.Level05);
                    var raw95 = new List<XYPoint>(normDataSet.Level95);
                    // Worked example with raw Y values 1, 2, 3: at i = 1 the window covers
                    // elements 0..2 with weights 12, 15, 12, giving (12 + 30 + 36) / 39 = 2. The
                    // divisor sums only the weights actually used, so truncated windows at the
                    // ends still average correctly.
                    for (int i = 0; i < normDataSet.Level10.Count; i++)
                    {
                        int startElement = Math.Max(0, i - 2);
                        int endElement = Math.Min(normDataSet.Level10.Count - 1, i + 2);
                        double avgLow = 0;
                        double avgHigh = 0;
                        double numberOfElements = 0;
                        for (int curEl = startElement; curEl <= endElement; curEl++)
                        {
                            // Values are read from a copy taken before smoothing, so each point
                            // is smoothed from the raw data.
                            avgLow += raw10[curEl].Y * smoothWeight[(curEl - i + 2)];
                            avgHigh += raw90[curEl].Y * smoothWeight[(curEl - i + 2)];
                            numberOfElements += smoothWeight[(curEl - i + 2)];
                        }
                        // X is kept; only Y is replaced by the weighted mean.
                        normDataSet.Level10[i] = new XYPoint(normDataSet.Level10[i].X, avgLow / numberOfElements);
                        normDataSet.Level90[i] = new XYPoint(normDataSet.Level90[i].X, avgHigh / numberOfElements);
                    }

                    // Same smoothing for the 95–5 pair, driven by the Level05 count.
                    for (int i = 0; i < normDataSet.Level05.Count; i++)
                    {
                        int startElement = Math.Max(0, i - 2);
                        int endElement = Math.Min(normDataSet.Level05.Count - 1, i + 2);
                        double avgLow = 0;
                        double avgHigh = 0;
                        double numberOfElements = 0;
                        for (int curEl = startElement; curEl <= endElement; curEl++)
                        {
                            avgLow += raw05[curEl].Y * smoothWeight[(curEl - i + 2)];
                            avgHigh += raw95[curEl].Y * smoothWeight[(curEl - i + 2)];
                            numberOfElements += smoothWeight[(curEl - i + 2)];
                        }
                        normDataSet.Level05[i] = new XYPoint(normDataSet.Level05[i].X, avgLow / numberOfElements);
                        normDataSet.Level95[i] = new XYPoint(normDataSet.Level95[i].X, avgHigh / numberOfElements);
                    }

                    // After smoothing, the first point of every non-empty list gets X = 226,
                    // whatever frequency the file gave it; its Y is kept.
                    if (normDataSet.Level10.Count > 0)
                        normDataSet.Level10[0] = new XYPoint(226, normDataSet.Level10[0].Y);
                    if (normDataSet.Level05.Count > 0)
                        normDataSet.Level05[0] = new XYPoint(226, normDataSet.Level05[0].Y);
                    if (normDataSet.Level90.Count > 0)
                        normDataSet.Level90[0] = new XYPoint(226, normDataSet.Level90[0].Y);
                    if (normDataSet.Level95.Count > 0)
                        normDataSet.Level95[0] = new XYPoint(226, normDataSet.Level95[0].Y);

                    // Appended without checking for an existing set of the same age and pressure,
                    // so duplicates are possible and the getters return the earlier one.
                    normDataSets.Add(normDataSet);
                }
            }
        }

        /// <summary>
        /// Returns the first set with this age and pressure whose requested low list has points;
        /// sets with an empty list are skipped and the search continues. Returns null if none
        /// match. The live list is returned, so changes made by the caller alter the stored data.
        /// </summary>
        public List<XYPoint> GetNormDataLowList(AgeCategory ageCategory, WBANormDataRange range, PressureCategory pressureCategory)
        {

            foreach (WBANormDataSet normDataSet in normDataSets)
            {
                if (normDataSet.Age == ageCategory && normDataSet.Pressure == pressureCategory)
                {
                    if (range == WBANormDataRange._90_10 && normDataSet.Level10.Count > 0)
                        return normDataSet.Level10;

                    if (range == WBANormDataRange._95_5 && normDataSet.Level05.Count > 0)
                        return normDataSet.Level05;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirrors GetNormDataLowList for the high bound, using Level90 or Level95.
        /// </summary>
        public List<XYPoint> GetNormDataHighList(AgeCategory ageCategory, WBANormDataRange range, PressureCategory pressureCategory)
        {
            foreach (WBANormDataSet normDataSet in normDataSets)
            {
                if (normDataSet.Age == ageCategory && normDataSet.Pressure == pressureCategory)
                {
                    if (range == WBANormDataRange._90_10 && normDataSet.Level90.Count > 0)
                        return normDataSet.Level90;

                    if (range == WBANormDataRange._95_5 && normDataSet.Level95.Count > 0)
                        return normDataSet.Level95;
                }
            }
            return null;
        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no holder exists, and the second
        /// check stops two threads that both saw null from each creating a holder.
        /// </summary>
        public static WBANormDataHolder Instance()
        {
            if (_wbaNormDataHolder == null)
            {
                lock (syncRoot)
                {
                    if (_wbaNormDataHolder == null)
                    {
                        _wbaNormDataHolder = new WBANormDataHolder();
                    }
                }
            }
            return _wbaNormDataHolder;
        }

        /// <summary>
        /// Write-only. It stores the given list reference itself, so later changes to that list are
        /// seen by the getters.
        /// </summary>
        public List<WBANormDataSet> ActiveNormData
        {
            set { normDataSets = value; }
        }

        /// <summary>
        /// Static but set through the instance's SetSettingsPath; it stays null until that has run.
        /// </summary>
        public static string NormDataPath { get; private set; }

    }
}
