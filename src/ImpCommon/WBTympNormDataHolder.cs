/*
 * Builds one shared set of wideband tympanometry norm curves from an embedded XML resource and
 * answers lookups by age category and norm range. The first call to Instance creates the object,
 * whose constructor parses every AgeCategory/Range element into a WBANormDataSet of
 * pressure-to-level points and smooths each curve. A 90/10 range fills Level10 and Level90, a 95/5
 * range fills Level05 and Level95, and every Range element becomes its own data set. The two
 * getters search those sets in load order and return the first matching non-empty list, or null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ImpCommon.Properties;
using ImpCommon.NormData;

namespace ImpCommon
{
    /// <summary>
    /// Norm data for WBT-Tymp normal hearing ear.
    /// The normal is defined as from a 90% and 10% normal hearing 
    /// people test results.
    /// </summary>
    public sealed class WBTympNormDataHolder
    {
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Volatile, so a thread that sees a non-null value outside the lock also sees the fully
        /// constructed object.
        /// </summary>
        private static volatile WBTympNormDataHolder _wbTympNormDataHolder;

        /// <summary>
        /// Holds one entry per Range element, so one age category can have several entries, each
        /// with only one pair of lists filled.
        /// </summary>
        private readonly List<WBANormDataSet> normDataSets = new List<WBANormDataSet>();


        #region Constructor & Singleton

        /// <summary>
        /// Singleton pattern, to get the current instance of WBTympNormDataHolder.
        /// </summary>
        /// <returns>The current instance of the WBTympNormDataHolder.</returns>
        public static WBTympNormDataHolder Instance()
        {
            if (_wbTympNormDataHolder == null)
            {
                lock (syncRoot)
                {
                    // Checked again under the lock so two threads racing past the first check
                    // create only one instance.
                    if (_wbTympNormDataHolder == null)
                    {
                        _wbTympNormDataHolder = new WBTympNormDataHolder();
                    }
                }
            }
            return (_wbTympNormDataHolder);
        }


        private WBTympNormDataHolder()
        {
            // Loading runs inside the constructor, so the first Instance call pays for parsing and
            // smoothing the whole resource.
            LoadFromXMlFile();
        }


        #endregion


        #region Private Methods
        /// <summary>
        /// Load xml file.
        /// </summary>
        private void LoadFromXMlFile()
        {
            var xmlDoc = new XmlDocument();
            // Any exception, such as an unknown enum name, stops parsing; sets added before it are
            // kept and the instance is still created.
            try
            {
                xmlDoc.LoadXml(Resources.WBTympNormData);
                ParseXmlFile(xmlDoc);
            }
            catch
            {

            }
        }


        /// <summary>
        /// Parse the data in the xml file.
        /// </summary>
        /// <param name="doc">The xml doc.</param>
        private void ParseXmlFile(XmlDocument doc)
        {
            if (doc != null)
            {
                foreach (XmlElement xmlElement in XmlHelper.SelectNodes(doc.DocumentElement, "AgeCategory"))
                {
                    var categoryName = xmlElement.GetAttribute("Category");
                    // Enum.Parse is case-sensitive here and throws on an unknown name, which ends
                    // the whole load.
                    var ageCategory = (AgeCategory)System.Enum.Parse(typeof(AgeCategory), categoryName);

                    var rangeNodes = XmlHelper.SelectNodes(xmlElement, "Range");
                    foreach (XmlElement range in rangeNodes)
                    {
                        // A fresh set is made per Range, and it is added even when its Percent
                        // value matches neither branch, leaving all its lists empty.
                        var normData = new WBANormDataSet();
                        var rangeType = range.GetAttribute("Percent");
                        var normDataRange = (WBANormDataRange)System.Enum.Parse(typeof(WBANormDataRange), rangeType);
                        var pressureNodes = XmlHelper.SelectNodes(range, "PressureData");
                        normData.Age = ageCategory;

                        foreach (XmlElement pressure in pressureNodes)
                        {
                            var lowPoint = new XYPoint();
                            var highPoint = new XYPoint();
                            lowPoint.X = XmlHelper.ReadValue(pressure, "Pressure", 0.0);
                            // Low and high points share the same pressure on the X axis, so the
                            // paired lists stay aligned by index.
                            highPoint.X = lowPoint.X;
                            lowPoint.Y = XmlHelper.ReadValue(pressure, "LowLevel", 0.0);
                            highPoint.Y = XmlHelper.ReadValue(pressure, "HighLevel", 0.0);
                            // Levels above 1 are scaled by 1/100, so 85 becomes 0.85, while values
                            // of 1 or less are kept as read.
                            if (lowPoint.Y > 1) lowPoint.Y = lowPoint.Y / 100D;
                            if (highPoint.Y > 1) highPoint.Y = highPoint.Y / 100D;
                            if (normDataRange == WBANormDataRange._90_10)
                            {
                                normData.Level10.Add(lowPoint);
                                normData.Level90.Add(highPoint);
                            }
                            else if (normDataRange == WBANormDataRange._95_5)
                            {
                                normData.Level05.Add(lowPoint);
                                normData.Level95.Add(highPoint);
                            }
                        }
                        // Five-point weighted moving average centred on each point. At the list
                        // edges the window is clipped, so the first point uses 15, 12 and 5 over
                        // itself and the next two.
                        var weights = new double[] { 5, 12, 15, 12, 5 };
                        // The values are read from copies taken before smoothing, so each point
                        // is smoothed from the raw data.
                        var raw10 = new List<XYPoint>(normData.Level10);
                        var raw90 = new List<XYPoint>(normData.Level90);
                        var raw05 = new List<XYPoint>(normData.Level05);
                        var raw95 = new List<XYPoint>(normData.Level95);
                        // Level90 is indexed with Level10's count, which holds because both are
                        // filled in pairs; for a 95/5 range this loop does nothing.
                        for (int i = 0; i < normData.Level10.Count; i++)
                        {
                            var startIdx = System.Math.Max(0, i - 2);
                            // The window is clipped at the last point too; with five points, i = 4
                            // uses j = 2 to 4 and weights 5, 12 and 15.
                            var endIdx = System.Math.Min(normData.Level10.Count - 1, i + 2);
                            var val10 = 0.0;
                            var val90 = 0.0;
                            var totalWeight = 0.0;
                            for (int j = startIdx; j <= endIdx; j++)
                            {
                                val10 += raw10[j].Y * weights[j - i + 2];
                                val90 += raw90[j].Y * weights[j - i + 2];
                                // The weight index j - i + 2 maps the window offsets -2 through +2
                                // onto slots 0 to 4; for i = 1, j runs 0 to 3 with weights 12, 15,
                                // 12 and 5, totalling 44.
                                totalWeight += weights[j - i + 2];
                            }
                            // Dividing by the weights actually used keeps edge points on scale;
                            // for Y values 0.2, 0.4 and 0.6 at i = 0, the result is (3 + 4.8 + 3)
                            // / 32 = 0.3375.
                            normData.Level10[i] = new XYPoint(normData.Level10[i].X, val10 / totalWeight);
                            normData.Level90[i] = new XYPoint(normData.Level90[i].X, val90 / totalWeight);
                        }
                        // For a 90/10 range these lists are empty, so this loop does nothing.
                        for (int i = 0; i < normData.Level05.Count; i++)
                        {
                            var startIdx = System.Math.Max(0, i - 2);
                            var endIdx = System.Math.Min(normData.Level05.Count - 1, i + 2);
                            var val05 = 0.0;
                            var val95 = 0.0;
                            var totalWeight = 0.0;
                            for (int j = startIdx; j <= endIdx; j++)
                            {
                                val05 += raw05[j].Y * weights[j - i + 2];
                                val95 += raw95[j].Y * weights[j - i + 2];
                                totalWeight += weights[j - i + 2];
                            }
                            normData.Level05[i] = new XYPoint(normData.Level05[i].X, val05 / totalWeight);
                            normData.Level95[i] = new XYPoint(normData.Level95[i].X, val95 / totalWeight);
                        }

                        // Added whether or not any PressureData points were read.
                        normDataSets.Add(normData);

                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Get the low norm data.
        /// </summary>
        /// <param name="ageCategory">Category of age.</param>
        /// <param name="range">The wBA normal data range.</param>
        /// <returns>The list of points.</returns>
        public List<XYPoint> GetNormDataLowList(AgeCategory ageCategory, WBANormDataRange range)
        {
            foreach (var dataSet in normDataSets)
            {
                if (dataSet.Age == ageCategory)
                {
                    // The Count check skips a set for the same age that was loaded from the other
                    // range type, since that set's lists for this range are empty.
                    if ((range == WBANormDataRange._90_10) && (dataSet.Level10.Count > 0)) return dataSet.Level10;
                    if ((range == WBANormDataRange._95_5) && (dataSet.Level05.Count > 0)) return dataSet.Level05;
                }
            }
            // Null is returned when no set for the age has points for the requested range,
            // including when loading failed.
            return null;
        }

        /// <summary>
        /// Gets the high norm data.
        /// </summary>
        /// <param name="ageCategory">Category of age.</param>
        /// <param name="range">The wBA normal data range.</param>
        /// <returns>The list of points.</returns>
        public List<XYPoint> GetNormDataHighList(AgeCategory ageCategory, WBANormDataRange range)
        {
            foreach (var dataSet in normDataSets)
            {
                if (dataSet.Age == ageCategory)
                {
                    // Mirrors the low lookup, so both getters pick the same data set for a given
                    // age and range and their lists match point for point.
                    if ((range == WBANormDataRange._90_10) && (dataSet.Level90.Count > 0)) return dataSet.Level90;
                    if ((range == WBANormDataRange._95_5) && (dataSet.Level95.Count > 0)) return dataSet.Level95;
                }
            }
            return null;
        }
    }
}
