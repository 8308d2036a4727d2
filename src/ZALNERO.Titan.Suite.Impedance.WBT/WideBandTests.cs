/*
 * Holds the data and display state behind wideband measurements. WideBandTympViewSettings carries
 * nine display options that are written to and read from one XML element and copied as a set.
 * WideBandAbsorbanceResultData gathers one measurement's absorbance points, admittance magnitude
 * and phase, raw time data and calibration clicks split by tube length and diameter, with probe
 * and classification values alongside. Its add and clear methods for points, admittance and time
 * data lock the list they change. WideBandTestData, a TestData, keeps an ordered list of
 * WideBandAbsorbanceTestDataLine entries and answers lookups and removals by index or ear side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Common.ImpCommon;
using ZALNERO.Common.XmlTools;
using ZALNERO.Titan.Suite.Impedance.Enums;
using ZALNERO.Titan.Suite.Impedance.ImpTestData;

namespace ZALNERO.Titan.Suite.Impedance.WBT
{
    /// <summary>
    /// Property defaults here differ from what LoadFromXML passes: a new instance has
    /// ShowCompensated false and ZoomFactor 0, while LoadFromXML passes true and 1.0 as their
    /// defaults.
    /// </summary>
    public class WideBandTympViewSettings
    {
        public Boolean ShowY { get; set; } = true;
        public Boolean ShowG { get; set; }
        public Boolean ShowB { get; set; }
        public Boolean ShowP { get; set; }
        public Boolean ShowPeakDifference { get; set; }

        /// <summary>
        /// Starts at Unknown, but LoadFromXML passes default(WBTSingleTympFrequency) as its default
        /// instead.
        /// </summary>
        public WBTSingleTympFrequency Frequency { get; set; } = WBTSingleTympFrequency.Unknown;
        public Int32 SelectedFrequency { get; set; }
        public Double ZoomFactor { get; set; }

        public Boolean ShowCompensated { get; set; }

        public void SaveToXML(XmlElement parent, String elementname)
        {
            // Values go under the element AddElement returns for elementname, and LoadFromXML
            // reads from the node selected by the same name, so both calls must use one name.
            var element = XmlHelper.AddElement(parent, elementname);
            XmlHelper.WriteValue(element, nameof(ShowY), ShowY);
            XmlHelper.WriteValue(element, nameof(ShowG), ShowG);
            XmlHelper.WriteValue(element, nameof(ShowB), ShowB);
            XmlHelper.WriteValue(element, nameof(ShowP), ShowP);
            XmlHelper.WriteValue(element, nameof(ShowPeakDifference), ShowPeakDifference);
            XmlHelper.WriteValue(element, nameof(Frequency), Frequency);
            XmlHelper.WriteValue(element, nameof(SelectedFrequency), SelectedFrequency);
            // ZoomFactor is rounded to two decimals and formatted with XmlConvert, which ignores
            // the current culture, so 1.236 is stored as 1.24.
            XmlHelper.WriteValue(element, nameof(ZoomFactor), XmlConvert.ToString(Math.Round(ZoomFactor, 2)));
            XmlHelper.WriteValue(element, nameof(ShowCompensated), ShowCompensated);
        }

        public void LoadFromXML(XmlElement element, String elementname)
        {
            var dataelement = XmlHelper.SelectSingleNode(element, elementname);

            // Each read passes its own default: true for ShowY and ShowCompensated, false for the
            // other flags, 0 for SelectedFrequency and 1.0 for ZoomFactor.
            this.ShowY = XmlHelper.ReadValue(dataelement, nameof(ShowY), true);
            this.ShowG = XmlHelper.ReadValue(dataelement, nameof(ShowG), false);
            this.ShowB = XmlHelper.ReadValue(dataelement, nameof(ShowB), false);
            this.ShowP = XmlHelper.ReadValue(dataelement, nameof(ShowP), false);
            this.ShowPeakDifference = XmlHelper.ReadValue(dataelement, nameof(ShowPeakDifference), false);
            this.Frequency = XmlHelper.ReadValue(dataelement, nameof(Frequency), default(WBTSingleTympFrequency));
            this.SelectedFrequency = XmlHelper.ReadValue(dataelement, nameof(SelectedFrequency), 0);
            this.ZoomFactor = XmlHelper.ReadValue(dataelement, nameof(ZoomFactor), 1.0);
            this.ShowCompensated = XmlHelper.ReadValue(dataelement, nameof(ShowCompensated), true);
        }

        /// <summary>
        /// Every property is a bool, number or enum, so the clone shares no state with this
        /// instance.
        /// </summary>
        public WideBandTympViewSettings Clone()
        {
            return new WideBandTympViewSettings()
            {
                ShowY = ShowY,
                ShowG = ShowG, 
                ShowB = ShowB,
                ShowP = ShowP,
                ShowPeakDifference = ShowPeakDifference,
                Frequency = Frequency, 
                SelectedFrequency = SelectedFrequency,
                ZoomFactor = ZoomFactor,
                ShowCompensated = ShowCompensated
            };
        }

        /// <summary>
        /// Overwrites the same nine properties of an existing instance, which must not be null.
        /// </summary>
        public void CopyTo(ref WideBandTympViewSettings copy)
        {
            copy.ShowY = ShowY;
            copy.ShowG = ShowG;
            copy.ShowB = ShowB;
            copy.ShowP = ShowP;
            copy.ShowPeakDifference = ShowPeakDifference;
            copy.Frequency = Frequency;
            copy.SelectedFrequency = SelectedFrequency;
            copy.ZoomFactor = ZoomFactor;
            copy.ShowCompensated = ShowCompensated;
        }
    }

    /// <summary>
    /// One absorbance measurement together with the probe details, classification and display flags
    /// kept with it.
    /// </summary>
    public class WideBandAbsorbanceResultData
    {
        /// <summary>
        /// Backs FwVersion.
        /// </summary>
        private short fwVwesion;
        private short hwVersion;
        private Int32 probeSN;
        private Single smallTubeDiameter;
        private Single largeTubeDiameter;


        /// <summary>
        /// The ReflectanceData is a list keeping the real and imaginary parts of the reflectance
        /// for each clik data
        /// Tuple&lt;double, double&gt; is the (real,imagianry) parts of the reflectance
        /// List&lt;Tuple&lt;double, double&gt;&gt; is a list for each click measument
        /// List&lt;List&lt;Tuple&lt;double, double&gt;&gt;&gt; is the collection of all clicks
        /// </summary>
        public List<List<Tuple<Double, Double>>> ReflectanceData { get; set; } = new List<List<Tuple<Double, Double>>>();
        /// <summary>
        /// Absorbance points; AddXYPoint and ClearResultData lock this list, while DataList hands
        /// out the list itself.
        /// </summary>
        private List<XYPoint> dataList = new List<XYPoint>();
        private List<Double> yAdmittanceList = new List<Double>();
        private List<Double> phaseList = new List<Double>();
        /// <summary>
        /// One list per AddTimeData call, each a copy of the array passed in.
        /// </summary>
        private List<List<Int32>> timeData = new List<List<Int32>>();
        /// <summary>
        /// Four calibration lists, one per combination of long or short tube and large or small
        /// diameter, filled by AddCalibrationClickValue and returned by CalibrationClick.
        /// </summary>
        private List<Int32> calibrationClickShortSmall = new List<Int32>();
        private  List<Int32> calibrationClickShortLarge = new List<Int32>();
        private  List<Int32> calibrationClickLongSmall = new List<Int32>();
        private  List<Int32> calibrationClickLongLarge = new List<Int32>();
        private Double pressure;
        private Int32 measuredClicks;
        private Int32 rejectedClicks;
        private Boolean showNormCurves5_95;
        private Boolean showNormCurves10_90;
        private Boolean showOverlayCurve;
        private WBAExampleCondition condition;
        /// <summary>
        /// AgeCategory and MeasuredAgeCategory are separate values, both Unknown until set.
        /// </summary>
        private AgeCategory currentAgeCategory = AgeCategory.Unknown;
        private AgeCategory measuredAgeCategory = AgeCategory.Unknown;
        private PressureCategory pressureCategory;

        public WideBandAbsorbanceResultData()
        {
        }

        /// <summary>
        /// Adds a point to the data list
        /// </summary>
        /// <param name="point"></param>
        /// <returns>Number of points in list</returns>
        public Int32 AddXYPoint(XYPoint point)
        {
            // The count is read inside the lock, so it includes this point.
            lock (dataList)
            {
                dataList.Add(point);
                return dataList.Count;
            }
        }

        /// <summary>
        /// Clears the absorbance points
        /// </summary>
        public void ClearResultData()
        {
            // Clears only the absorbance points; admittance and time data have their own clear
            // methods.
            lock (dataList)
            {
                dataList.Clear();
            }
        }

        public void ClearAdmittanceData()
        {
            // Phase and magnitude are cleared under separate locks, one after the other.
            lock (phaseList)
            {
                phaseList.Clear();
            }
            lock (yAdmittanceList)
            {
                yAdmittanceList.Clear();
            }
        }

        public void ClearTimeData()
        {
            // Clears the raw time data and all four calibration click lists.
            lock (timeData)
            {
                timeData.Clear();
            }
            lock (calibrationClickLongLarge)
            {
                calibrationClickLongLarge.Clear();
            }
            lock (calibrationClickLongSmall)
            {
                calibrationClickLongSmall.Clear();
            }
            lock (calibrationClickShortLarge)
            {
                calibrationClickShortLarge.Clear();
            }
            lock (calibrationClickShortSmall)
            {
                calibrationClickShortSmall.Clear();
            }
        }

        /// <summary>
        /// Copy the actual data to a new test data object
        /// </summary>
        /// <returns></returns>
        public WideBandAbsorbanceResultData Copy()
        {
            // Only the points, the phase and magnitude lists, the pressure and the click counts
            // are carried over, into new lists; ReflectanceData, time and calibration data, probe
            // details, flags and categories stay at their defaults in the copy.
            WideBandAbsorbanceResultData wBand = new WideBandAbsorbanceResultData();
            foreach (XYPoint point in dataList)
            {
                wBand.dataList.Add(point);
            }
            foreach(double phase in phaseList)
            {
                wBand.phaseList.Add(phase);
            }
            foreach (double yIt in yAdmittanceList)
            {
                wBand.yAdmittanceList.Add(yIt);
            }

            wBand.pressure = pressure;
            wBand.measuredClicks = measuredClicks;
            wBand.rejectedClicks = rejectedClicks;
            return wBand;
        }

        public void AddPhase(double value)
        {
            lock (phaseList)
            {
                phaseList.Add(value);
            }
        }

        public void AddY(double value)
        {
            lock (yAdmittanceList)
            {
                yAdmittanceList.Add(value);
            }
        }

        public void AddTimeData(int[] value)
        {
            // The values are copied into a new list, so later changes to the caller's array do not
            // reach the stored data; a null array throws in the foreach.
            List<int> listValue = new List<int>();
            foreach (int i in value)
            {
                listValue.Add(i);
            }
            lock (timeData)
            {
                timeData.Add(listValue);
            }
        }
        /// <summary>
        /// Add a calibration value (clicks)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="longTube"></param>
        /// <param name="largeDiameter"></param>
        public void AddCalibrationClickValue(int value, bool longTube, bool largeDiameter)
        {
            // The final else covers the remaining case, short tube with small diameter; the same
            // mapping is used by CalibrationClick.
            if (longTube & largeDiameter)
            {
                calibrationClickLongLarge.Add(value);
            }
            else if (longTube && !largeDiameter)
            {
                calibrationClickLongSmall.Add(value);
            }
            else if (!longTube & largeDiameter)
            {
                calibrationClickShortLarge.Add(value);
            }
            else
            {
                calibrationClickShortSmall.Add(value);
            }
        }

        /// <summary>
        /// Get the calibration click list for specific probe tube/diameter
        /// </summary>
        /// <param name="longTube"></param>
        /// <param name="largeDiameter"></param>
        /// <returns></returns>
        public List<int> CalibrationClick(bool longTube, bool largeDiameter)
        {
            // Returns the stored list itself, not a copy, so changes by the caller alter this
            // object's calibration data.
            if (longTube & largeDiameter)
            {
                return calibrationClickLongLarge;
            }
            else if (longTube && !largeDiameter)
            {
                return calibrationClickLongSmall;
            }
            else if (!longTube & largeDiameter)
            {
                return calibrationClickShortLarge;
            }
            else
            {
                return calibrationClickShortSmall;
            }
        }

        /// <summary>
        /// Gets or sets the pressure
        /// </summary>
        public double Pressure
        {
            get { return this.pressure; }
            set { this.pressure = value; }
        }

        /// <summary>
        /// Gets or sets the measured clicks
        /// </summary>
        public int MeasuredClicks
        {
            get { return this.measuredClicks; }
            set { this.measuredClicks = value; }
        }

        /// <summary>
        /// Gets or sets the recjected clicks
        /// </summary>
        public int RejectedClicks
        {
            get { return this.rejectedClicks; }
            set { this.rejectedClicks = value; }
        }

        public Boolean ShowNormCurves5_95
        {
            get { return showNormCurves5_95; }
            set { showNormCurves5_95 = value; }
        }

        public Boolean ShowNormCurves10_90
        {
            get { return showNormCurves10_90; }
            set { showNormCurves10_90 = value; }
        }

        public Boolean ShowOverlayCurve
        {
            get { return showOverlayCurve; }
            set { showOverlayCurve = value; }
        }

        public WBAExampleCondition Condition
        {
            get { return condition; }
            set { condition = value; }
        }

        public Int16 FwVersion
        {
            get { return fwVwesion; }
            set { fwVwesion = value; }
        }

        public Int16 HwVersion
        {
            get { return hwVersion; }
            set { hwVersion = value; }
        }

        public Int32 ProbeSN
        {
            get { return probeSN; }
            set { probeSN = value; }
        }

        public Single SmallTubeDiameter
        {
            get { return smallTubeDiameter; }
            set { smallTubeDiameter = value; }
        }

        public Single LargeTubeDiameter
        {
            get { return largeTubeDiameter; }
            set { largeTubeDiameter = value; }
        }

        public AgeCategory AgeCategory
        {
            get { return this.currentAgeCategory; }
            set { this.currentAgeCategory = value; }
        }
        public AgeCategory MeasuredAgeCategory
        {
            get { return this.measuredAgeCategory; }
            set { this.measuredAgeCategory = value; }
        }
        public PressureCategory PressureCategory
        {
            get { return this.pressureCategory; }
            set { this.pressureCategory = value; }
        }

        /// <summary>
        /// Phase, YAdmittance, TimeData and DataList return the live lists, so callers see later
        /// additions and can change the stored data.
        /// </summary>
        public List<Double> Phase
        {
            get {
                return phaseList;
            }
        }

        public List<Double> YAdmittance
        {
            get
            {
                return yAdmittanceList;
            }
        }

        public List<List<Int32>> TimeData
        {
            get
            {
                return timeData;
            }
        }

        public List<Int32> GetTimeData(int idx)
        {
            // An index outside timeData throws ArgumentOutOfRangeException.
            return timeData[idx];
        }

        /// <summary>
        /// Gets the data point count
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            // HasWideBandData in WideBandTestData requires this to be above 1.
            return dataList.Count;
        }

        /// <summary>
        /// returns a copy of the data list with positive or negative Y
        /// </summary>
        /// <param name="positiveValue">true for absorptance (positive Y) and false for negative Y (inverted positive Y values)</param>
        /// <returns></returns>
        public List<XYPoint> GetCopyOfDataList(bool positiveValue)
        {
            // Builds new XYPoint values; with positiveValue false each Y is negated, so (1000,
            // 0.4) becomes (1000, -0.4).
            List<XYPoint> result = new List<XYPoint>();
            foreach (XYPoint point in dataList)
            {
                if (!positiveValue)
                {
                    result.Add(new XYPoint(point.X, -1.0 * point.Y));
                }
                else
                {
                    result.Add(new XYPoint(point.X, point.Y));
                }
            }
            return result;
        }

        /// <summary>
        /// The list of datapoints
        /// </summary>
        public List<XYPoint> DataList
        {
            get { return dataList; }
        }

        /// <summary>
        /// Insert a point
        /// </summary>
        /// <param name="index"></param>
        /// <param name="point"></param>
        public void InsertXYPoint(int index, XYPoint point)
        {
            // Replaces rather than inserts: an empty list takes the point whatever index is given,
            // a valid index overwrites that entry, and any other index is ignored, so with three
            // points index 3 does nothing.
            if (dataList.Count == 0)
            {
                dataList.Add(point);
            }
            else if (0 <= index && index < dataList.Count)
            {
                dataList[index] = point;
            }
        }

        public void InsertPhase(int index, double value)
        {
            // Same rules as InsertXYPoint, applied to the phase list.
            if (phaseList.Count == 0)
            {
                phaseList.Add(value);
            }
            else if (0 <= index && index < phaseList.Count)
            {
                phaseList[index] = value;
            }
        }

        public void InsertYAdmittance(int index, double value)
        {
            // Same rules as InsertXYPoint, applied to the magnitude list.
            if (yAdmittanceList.Count == 0)
            {
                yAdmittanceList.Add(value);
            }
            else if (0 <= index && index < yAdmittanceList.Count)
            {
                yAdmittanceList[index] = value;
            }
        }

        private void Smooth2D(List<Double> list, ref List<Double> listSmooth)
        {
        }
    }

    /// <summary>
    /// Adds wideband absorbance lines to TestData; lines keep the order in which they were added,
    /// which index lookups and GetLastWideBandDataLine rely on.
    /// </summary>
    public class WideBandTestData : TestData
    {
        public WideBandTestData() : base()
        {
        }

        public WideBandTestData(TestType type) : base(type)
        {
        }

        /// <summary>
        /// List of wide band test data line
        /// </summary>
        private List<WideBandAbsorbanceTestDataLine> wideBandDataLineList = new List<WideBandAbsorbanceTestDataLine>();

        /// <summary>
        /// Returns true if data is available
        /// </summary>
        /// <param name="side"></param>
        /// <returns></returns>
        public virtual bool HasWideBandData(EarSide side)
        {
            foreach (WideBandAbsorbanceTestDataLine tdLine in wideBandDataLineList)
            {
                // A line only counts if its result data holds two or more points.
                if (tdLine.earSide == side && tdLine.WBAResultData.GetCount() > 1)
                {
                    return true;
                }
            }

            return false;
        }

        public void AddTestDataLine(WideBandAbsorbanceTestDataLine tdLine)
        {
            // No duplicate check is made, so a line added twice appears twice in side lookups.
            wideBandDataLineList.Add(tdLine);
        }

        public void RemoveWideBandAt(Int32 testDataLineIndex)
        {
            // Out-of-range indices are ignored.
            if (0 <= testDataLineIndex && testDataLineIndex < wideBandDataLineList.Count)
            {
                wideBandDataLineList.RemoveAt(testDataLineIndex);
            }
        }

        public void RemoveWideBand(WideBandAbsorbanceTestDataLine testDataLine)
        {
            // Removes the first matching entry, if any.
            wideBandDataLineList.Remove(testDataLine);
        }

        public void ClearAllWideBand()
        {
            wideBandDataLineList.Clear();
        }

        public void ClearWideBandSideData(EarSide side)
        {
            // Matches are collected first and removed afterwards, because removing from the list
            // inside the foreach would make the enumerator throw.
            List<WideBandAbsorbanceTestDataLine> removeList = new List<WideBandAbsorbanceTestDataLine>();

            foreach (WideBandAbsorbanceTestDataLine tdLine in wideBandDataLineList)
            {
                if (side == tdLine.EarSide)
                {
                    removeList.Add(tdLine);
                }
            }
            foreach (WideBandAbsorbanceTestDataLine removeLine in removeList)
            {
                wideBandDataLineList.Remove(removeLine);
            }
        }

        public WideBandAbsorbanceTestDataLine  GetWideBandTestDataLine(int index)
        {
            // Returns null for an index outside the list.
            if (index >= 0 && index < wideBandDataLineList.Count)
            {
                return wideBandDataLineList[index];
            }
            return null;
        }

        public WideBandAbsorbanceTestDataLine GetLastWideBandDataLine()
        {
            // Returns null when no line has been added.
            if (0 < wideBandDataLineList.Count)
            {
                return wideBandDataLineList[wideBandDataLineList.Count - 1];
            }
            return null;
        }

        public List<WideBandAbsorbanceTestDataLine> GetWideBandTestDataLine(EarSide side)
        {
            // A new list of every line for the side in insertion order, empty when none match.
            List<WideBandAbsorbanceTestDataLine> resultLine = new List<WideBandAbsorbanceTestDataLine>();
            foreach (WideBandAbsorbanceTestDataLine tdLine in wideBandDataLineList)
            {
                if (side == tdLine.EarSide)
                {
                    resultLine.Add(tdLine); 
                }
            }

            return resultLine;
        }

        public WideBandAbsorbanceTestDataLine  GetWideBandTestDataLineEarSide(EarSide side)
        {
            // Returns the first line for the side in insertion order, or null.
            foreach (WideBandAbsorbanceTestDataLine tdLine in wideBandDataLineList)
            {
                if (side == tdLine.EarSide)
                {
                    return tdLine;
                }
            }
            return null;
        }

        public List<WideBandAbsorbanceTestDataLine> WideBandTestDataLineList
        {
            // The live list; changes made through it bypass the add and remove methods above.
            get { return wideBandDataLineList; }
        }
    }
}
