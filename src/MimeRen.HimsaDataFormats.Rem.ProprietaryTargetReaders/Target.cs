/*
 * Holds one target curve read from a Calculated XML element: ear, input level, hide flag, test
 * type and XY points. The constructor supplies the top-level test type and Load may add the
 * element's own low-level type. TestType then picks between the two. Load fills the properties and
 * reports whether the element was accepted. GetTwentyFourPrioritizedPoints limits the points to at
 * most 24, and ToString uses them to build its text.
 */
using ZALNERO.Common.CommonTools.CollectionTools;
using ZALNERO.Common.XmlTools;
using MimeRen.HimsaDataFormats.Rem.Format502.Reference;
using MimeRen.AUDData.DataHelper.DataStubs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace MimeRen.HimsaDataFormats.Rem.ProprietaryTargetReaders
{
    internal class Target
    {
        /// <summary>
        /// The list itself is read-only, but its contents are not: Load appends to it and shown
        /// code never clears it, so a second successful Load adds the new points after the old
        /// ones.
        /// </summary>
        public List<XYPoint> ListTargetData { get; } = new List<XYPoint>();

        public Target(REMTestType testType)
        {
            TopLevelTestType = testType;
        }

        internal Target(REMTestType toplevel, REMTestType lowlevel, int level)
        {
            TopLevelTestType = toplevel;
            LowLevelTestType = lowlevel;
            InputLevel = level;
        }

        public EarSide Ear { get; private set; }

        public int InputLevel { get; private set; }

        public bool Hide { get; private set; }

        /// <summary>
        /// A SpeechMap top-level type always wins. Otherwise the element's TestType is used, which
        /// stays at the enum default when the one-argument constructor was used and the element had
        /// no TestType node.
        /// </summary>
        public REMTestType TestType
        {
            get
            {
                if (TopLevelTestType == REMTestType.SpeechMap)
                {
                    return TopLevelTestType;
                }
                return LowLevelTestType;
            }
        }

        private REMTestType TopLevelTestType { get; set; }
        private REMTestType LowLevelTestType { get; set; }

        private static int[] standardFrequencies = 
            new int[] { 125, 250, 500, 750, 1000, 1500, 2000, 3000, 4000, 6000, 8000, 10000, 12500, 16000, 20000 };

        /// <summary>
        /// There are 31 centre frequencies from 16 to 16000. GetOneThirdOctavePoints matches X
        /// against them by exact double equality, so 999.9 does not count as 1000.
        /// </summary>
        private static double[] OneThirdOctaveFrequencies =
            new double[] { 16, 20, 25, 31.5, 40, 50, 63, 80, 100, 125, 160, 200, 250, 315, 400, 500, 630, 800, 
                1000, 1250, 1600, 2000, 2500, 3150, 4000, 5000, 6300, 8000, 10000, 12500, 16000 };

        /// <summary>
        /// Keeps the points in list order whose X is a listed frequency, then takes the first 24.
        /// For points at 10, 16, 17 and 20 only 16 and 20 remain, so the result can hold fewer than
        /// 24 points.
        /// </summary>
        private List<XYPoint> GetOneThirdOctavePoints()
        {
            if (ListTargetData.IsNullOrEmpty())
            {
                return new List<XYPoint>();
            }

            return ListTargetData
                .Where(d => OneThirdOctaveFrequencies.Contains(d.X))
                .Take(24)
                .ToList();
        }

        private List<XYPoint> GetAllPoints()
        {
            if (ListTargetData.IsNullOrEmpty())
            {
                return new List<XYPoint>();
            }

            return ListTargetData;
        }


        /// <summary>
        /// Returns true only when at least one XYData child exists and every read succeeds. It
        /// returns false when there are no XYData children, when the element is REAG under a
        /// SpeechMap parent, or when any exception is swallowed. On a false return, properties set
        /// before the failure keep their new values.
        /// </summary>
        internal bool Load(XmlElement calculatedDataElement)
        {
            try
            {
                var xyDataNodeList = XmlHelper.SelectNodes(calculatedDataElement, "XYData");

                if (xyDataNodeList.Count > 0)
                {
                    // EarSide and InputLevel are required. A missing node makes InnerText throw,
                    // the catch below absorbs it, and Load returns false.
                    Ear = (EarSide)Enum.Parse(typeof(EarSide), XmlHelper.SelectSingleNode(calculatedDataElement, "EarSide").InnerText);
                    InputLevel = XmlConvert.ToInt32(XmlHelper.SelectSingleNode(calculatedDataElement, "InputLevel").InnerText);
                    if (XmlHelper.SelectSingleNode(calculatedDataElement, "TestType") != null)
                    {
                        LowLevelTestType = (REMTestType)Enum.Parse(typeof(REMTestType),
                            XmlHelper.SelectSingleNode(calculatedDataElement, "TestType").InnerText);
                        // REAG curves nested under a SpeechMap recording are rejected. Ear and
                        // InputLevel have already been set by this point.
                        if (TopLevelTestType == REMTestType.SpeechMap && LowLevelTestType == REMTestType.REAG)
                        {
                            return false;
                        }
                    }

                    if (XmlHelper.SelectSingleNode(calculatedDataElement, "HideCurve") != null)
                    {
                        Hide = bool.Parse(XmlHelper.SelectSingleNode(calculatedDataElement, "HideCurve").InnerText);
                    }

                    var xyValueList = XmlHelper.SelectNodes(calculatedDataElement, "XYData");
                    // XmlConvert parses in XML Schema format, so "1.5" is read and "1,5" throws. A
                    // throw midway leaves the earlier points in ListTargetData even though Load
                    // returns false.
                    foreach (XmlElement xyValue in xyValueList)
                    {
                        XYPoint xyValueData = new XYPoint(XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xyValue, "X").InnerText),
                            XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xyValue, "Y").InnerText));
                        ListTargetData.Add(xyValueData);
                    }
                    return true;
                }
            }
            catch
            {
                // IGNORE_UNHANDLED_EXCEPTION
            }

            return false;
        }

        /// <summary>
        /// The cast truncates toward zero: 64.9 becomes 64 and -3.7 becomes -3.
        /// </summary>
        internal int RoundLevelToInt(double intensity)
        {
            return (int)intensity;
        }

        /// <summary>
        /// With 24 or fewer points, the live ListTargetData is returned. With more, only the
        /// one-third-octave subset is returned; for example, 30 points that include 20 listed
        /// frequencies give those 20.
        /// </summary>
        internal List<XYPoint> GetTwentyFourPrioritizedPoints()
        {
            if ((ListTargetData?.Count) <= 24)
            {
                return GetAllPoints();
            }
            return GetOneThirdOctavePoints();
        }

        /// <summary>
        /// Produces text like "REAR, Left, InputLevel=65: (1000 12), (Points = 1 of 1)". Each Y
        /// value is truncated to an integer.
        /// </summary>
        public override string ToString()
        {
            var points = GetTwentyFourPrioritizedPoints();
            var text = string.Format("{0}, {1}, InputLevel={2}: ", TestType, Ear, InputLevel);
            if (points != null)
            {
                foreach (var point in points)
                {
                    text += string.Format("({0} {1}), ", point.X, RoundLevelToInt(point.Y));
                }

                text += string.Format("(Points = {0} of {1})", points.Count, ListTargetData?.Count);
            }
            return text;
        }
    }
}
