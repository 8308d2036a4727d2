/*
 * Holds one acoustic reflex measurement line: its stimulus and probe settings, matrix position,
 * detection result and the measured XY points kept in the inherited resultData. LoadFromXML reads
 * the scalar values first and then calls LoadResultData. LoadResultData fills resultData from
 * Measurement/XYData and, when it read any point, builds a flat two-point StimulusCurve from 0 to
 * the already loaded StimulusDuration. SaveToXML writes the same element names back and takes
 * StimulusDuration from the last X of StimulusCurve, so a loaded duration survives a save and
 * reload. AddStimulusXYPoint locks the curve list while it adds.
 */
using System;
using System.Collections.Generic;

using System.Text;

using System.Xml;
using ImpCommon;
using ZALNERO.Common.XmlTools;
using ZALNERO.Common.GeneralSuiteAndModuleInterface;
using ZALNERO.Titan.Suite.Impedance.Enums;

namespace ZALNERO.Titan.Suite.Impedance
{
    
    
    public class ReflexTestDataLine : ImpTestData.TestDataLine
    {
        /* Attributes */
        private double meanOfArea = Double.NaN;
        private double deviationReflexCurve;
        /// <summary>
        /// A new line starts at 70, but a loaded line whose XML has no Level element gets 0.
        /// </summary>
        private int level = 70;
        private ProbeToneFrequency probeToneFrequency;
        /// <summary>
        /// New lines default to Wideband, while LoadFromXML uses Stimulus.None when the element is
        /// missing.
        /// </summary>
        private Stimulus stimulus = Stimulus.Wideband;
        /// <summary>
        /// After loading, this holds (0,0) and (StimulusDuration,0), and SaveToXML reads the
        /// duration back from the X of its last point.
        /// </summary>
        private List<XYPoint> stimulusList = new List<XYPoint>();
        private int stimulusDuration;

        /// <summary>
        /// Grid position of this line, set together through SetMatrixPosition and saved as Row and
        /// Col.
        /// </summary>
        private int column;
        private int row;

        // output of the reflex test 
        private Output output;

        /// <summary>
        /// Saved as a boolean, so only REFLEX survives a round trip; every other value is written
        /// as false and reloads as NOREFLEX.
        /// </summary>
        private ReflexLabalMode reflex;

        public double DeviationReflexCurve
        {
            get { return deviationReflexCurve; }
            set { deviationReflexCurve = value; }
        }

        public double MeanOfArea
        {
            get { return meanOfArea; }
            set { meanOfArea = value; }
        }


        public int Level
        {
            get { return level; }
            set { level = value; }
        }
        public double Pressure { get; set; }  /* used for BIA Test */

        public ProbeToneFrequency ProbeToneFrequency
        {
            get { return probeToneFrequency; }
            set { probeToneFrequency = value; }
        }


        public Stimulus Stimulus
        {
            get { return stimulus; }
            set { stimulus = value; }
        }

    
        public List<XYPoint> StimulusCurve
        {
            get { return stimulusList; }
            set { stimulusList = value; }
        }

        public int StimulusDuration
        {
            get { return stimulusDuration; }
            set { stimulusDuration = value; }
        }

     
        /*
         * Methods
         */

        /**
         * Adds a XYPoint to the list of StimulusCurve
         */
        public void AddStimulusXYPoint(XYPoint point)
        {
            // Locks on the list instance that StimulusCurve returns at the moment of the call, so
            // additions through this method are serialised on that list.
            lock (StimulusCurve) 
            {
                StimulusCurve.Add(point);
            }
        }


        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public int Row
        {
            get { return row; }
            set { row = value; }
        }


        /// <summary>
        /// Takes the row before the column and assigns both without any range check.
        /// </summary>
        public void SetMatrixPosition(int rowIndex, int colIndex)
        {
            this.Row = rowIndex;
            this.Column = colIndex;
        }

        public Output Output
        {
            get { return output; }
            set { output = value; }
        }

        public ReflexLabalMode ReflexDetected
        {
            get { return reflex; }
            set { reflex = value; }
        }


        /// <summary>
        /// Copies the StimulusCurve points, not resultData, creating a new XYPoint for each so the
        /// caller can change the copy without touching this line's points.
        /// </summary>
        public List<XYPoint> GetCopyOfDataList()
        {
            List<XYPoint> pointList = new List<XYPoint>();
            foreach (XYPoint point in StimulusCurve)
            {
                pointList.Add(new XYPoint(point.X, point.Y));
            }
            return pointList;
        }


        /// <summary>
        /// Returns only the first and last points of StimulusCurve, which is the whole curve after
        /// a load. A one-point curve yields that point twice, and an empty curve yields an empty
        /// list.
        /// </summary>
        public List<XYPoint> GetCopyOfStimulusCurve()
        {             
            List<XYPoint> pointList = new List<XYPoint>();
            if (0 < this.StimulusCurve.Count)
            {
                pointList.Add(new XYPoint(StimulusCurve[0].X, StimulusCurve[0].Y));
                pointList.Add(new XYPoint(StimulusCurve[StimulusCurve.Count - 1].X, StimulusCurve[StimulusCurve.Count - 1].Y));
                
            }
             
            return pointList;
        
        }
       


        /// <summary>
        /// This method loads the data of the current ReflexTestDataLine from an XMLFile
        /// </summary>
        /// <param name="element"></param>
        public override void LoadFromXML(XmlElement element)
        {
            // A null element leaves every property as it was.
            if (element == null)
            { return; }
            // Missing elements fall back to the defaults given in these calls, which for Level,
            // Stimulus and MeanOfArea differ from the field initialisers.
            this.earSide = XmlHelper.ReadValue<EarSide>(element, "EarSide", EarSide.None);
            this.Row = XmlHelper.ReadValue<int>(element, "Row", 0);
            this.Column = XmlHelper.ReadValue<int>(element, "Col", 0);
            this.Level = XmlHelper.ReadValue<int>(element, "Level", 0);
            this.Output = XmlHelper.ReadValue<Output>(element, "Output", Enums.Output.Out_Eyetalk);
            this.Stimulus = XmlHelper.ReadValue<Stimulus>(element, "Stimulus", Stimulus.None);
            // Pressure is saved with four decimals and read back as a double.
            this.Pressure = XmlHelper.ReadValue<double>(element, "Pressure", 0);
            ProbeToneFrequency = XmlHelper.ReadValue<ProbeToneFrequency>(element, "ProbeToneFrequency", ProbeToneFrequency.Hz_226Hz);
            MeanOfArea = XmlHelper.ReadValue<double>(element, "MeanOfArea", 0);
            DeviationReflexCurve = XmlHelper.ReadValue<double>(element, "DeviationReflexCurve", 0);
            // Must be read before LoadResultData below, because that method uses stimulusDuration
            // as the X of the second stimulus point; reading it afterwards would build the curve
            // from the previous duration.
            stimulusDuration = XmlHelper.ReadValue<int>(element, "StimulusDuration", 0);

            // ReflexDetected text that reads as true gives REFLEX; false or a missing element
            // gives NOREFLEX.
            ReflexDetected = XmlHelper.ReadValue<bool>(element, "ReflexDetected", false) == true ? ReflexLabalMode.REFLEX : ReflexLabalMode.NOREFLEX;
            /*AcousticReflexData*/
            this.LoadResultData(XmlHelper.SelectNodes(element, "Measurement/XYData"));
           

        }

        /// <summary>
        /// Adds each XYData point to the inherited resultData without clearing it first, so calling
        /// this twice on the same line accumulates points.
        /// </summary>
        protected void LoadResultData(XmlNodeList measurementNodeList)
        {
            if (null == measurementNodeList)
            {
                return;
            }
            foreach (XmlElement xyElem in measurementNodeList)
            {

                // Each XYData element needs both X and Y children, parsed with XmlConvert, which
                // expects invariant text such as 12.5 rather than culture-specific formats.
                XYPoint newPoint = new XYPoint()
                {
                    X = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xyElem, "X").InnerText),
                    Y = XmlConvert.ToDouble(XmlHelper.SelectSingleNode(xyElem, "Y").InnerText)
                };
                this.resultData.AddXYPoint(newPoint);
            }

            // A stimulus curve is added only when measurement points exist; for a StimulusDuration
            // of 500 the curve becomes (0,0) then (500,0).
            if (0 < this.resultData.DataList.Count)
            {
                XYPoint newPoint = new XYPoint(0, 0);
                AddStimulusXYPoint(newPoint);

                XYPoint newPoint2 = new XYPoint(stimulusDuration, 0);
                AddStimulusXYPoint(newPoint2);
               
            }
            

        }

        /// <summary>
        /// This method saves the data of the current ReflexTestData object to the specified parent element
        /// </summary>
        /// <param name="parent"></param>
        public override void SaveToXML(XmlElement parent)
        {
            // Writes an origin tag ahead of the values; LoadFromXML does not read it back.
            XmlHelper.AddElement(parent, "XYDataOrigin", "ReflexTestData");

            XmlHelper.WriteValue(parent, "EarSide", earSide.ToString());
            XmlHelper.WriteValue(parent, "Row", this.Row.ToString());
            XmlHelper.WriteValue(parent, "Col", this.Column.ToString());
            XmlHelper.WriteValue(parent, "Level", Level.ToString());
            XmlHelper.WriteValue(parent, "Pressure", IAConvert.GetString(Pressure, 4)); /* Pressure used for Bia Test*/
            XmlHelper.WriteValue(parent, "Stimulus", Stimulus.ToString());

            XmlHelper.WriteValue(parent, "Output", Output.ToString());

            XmlHelper.WriteValue(parent, "MeanOfArea", IAConvert.GetString(MeanOfArea, 4));

            XmlHelper.WriteValue(parent, "DeviationReflexCurve", IAConvert.GetString(this.DeviationReflexCurve, 4));

            // StimulusDuration comes from the curve, not from the stimulusDuration field, and is
            // left out when the curve is empty, in which case a reload gives the default 0.
            if (0 < this.StimulusCurve.Count)
            { XmlHelper.WriteValue(parent, "StimulusDuration", XmlConvert.ToString(this.StimulusCurve[this.StimulusCurve.Count - 1].X)); }

            // Probe tone frequency
            XmlHelper.AddElement(parent, "ProbeToneFrequency", ProbeToneFrequency.ToString());

            XmlHelper.WriteValue(parent, "ReflexDetected", this.ReflexDetected == ReflexLabalMode.REFLEX ? "true" : "false");

            // No Measurement element is written when resultData is empty; points are rounded to
            // four decimals, so 1.234567 is stored as 1.2346.
            if (resultData.DataList.Count > 0)
            {
                XmlElement measurements = XmlHelper.AddElement(parent, "Measurement");
                foreach (XYPoint nextPoint in resultData.DataList)
                {
                    XmlElement nextElem = XmlHelper.AddElement(measurements, "XYData");
                    XmlHelper.WriteValue(nextElem, "X", XmlConvert.ToString(Math.Round(nextPoint.X, 4)));
                    XmlHelper.WriteValue(nextElem, "Y", XmlConvert.ToString(Math.Round(nextPoint.Y, 4)));
                }
            }
        }


        
    }
}
