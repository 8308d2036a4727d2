/*
 * Reflex turns one reflex Measured XML element into typed fields plus the list of its XYPoints
 * samples, and is what ReflexWeighting builds and filters. Each field is read from a child element
 * by XmlGetElement, which falls back to a default when the element or child is missing. The
 * defaults are "-32767" for numbers, "-1" for enums and "false" for the detected flag. The test
 * type comes from the caller, not from the XML. A reflex counts as valid when it has at least one
 * sample or is marked detected.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{                         
        /// <summary>
        /// Derives from List&lt;XYPoints&gt;, so the reflex itself holds its samples in document
        /// order, and Count equals PointCount after construction.
        /// </summary>
        internal class Reflex : List<XYPoints>
        {
            protected TestType testType;
            protected short signalLevel;
            protected bool reflexDetected;
            protected int pointCount;
            protected Stimulus signalType;
            protected Output signalOutput;
            protected Stimulus frequency;
            protected short pressure;
            protected ProbeToneFrequency probeFreq;
            
            public Reflex(TestType testtype, XmlElement reflexElement)
            {
                testType  = testtype;

                // Convert.ToInt16 with the invariant culture throws on text that is not a whole
                // number or lies outside -32768 to 32767, so malformed XML fails construction.
                signalLevel = Convert.ToInt16(XmlGetElement(reflexElement, "Level", "-32767"), CultureInfo.InvariantCulture);
                // Enum.Parse accepts a member name or a number, so the default "-1" yields the
                // numeric value -1 even if no member has it; an unknown name throws
                // ArgumentException.
                signalType = (Stimulus)Enum.Parse(typeof(Stimulus), XmlGetElement(reflexElement, "Stimulus", "-1"));
                signalOutput = (Output)Enum.Parse(typeof(Output), XmlGetElement(reflexElement, "Output", "-1"));
                // frequency is parsed from the same Stimulus element as signalType, so the two
                // properties always hold the same value.
                frequency = (Stimulus)Enum.Parse(typeof(Stimulus), XmlGetElement(reflexElement, "Stimulus", "-1")) ;
                pressure = Convert.ToInt16(XmlGetElement(reflexElement, "Pressure", "-32767"), CultureInfo.InvariantCulture);
                probeFreq = (ProbeToneFrequency)Enum.Parse(typeof(ProbeToneFrequency), XmlGetElement(reflexElement, "ProbeToneFrequency", "-1"));
                
                
                DecayValue = Convert.ToInt16(XmlGetElement(reflexElement, "DecayValue", "-32767"), CultureInfo.InvariantCulture);
                LatencyValue = Convert.ToInt16(XmlGetElement(reflexElement, "LatencyValue", "-32767"), CultureInfo.InvariantCulture);
                // Convert.ToBoolean accepts only "True" or "False" in any letter case; other text
                // such as "1" throws FormatException.
                reflexDetected = Convert.ToBoolean(XmlGetElement(reflexElement, "ReflexDetected", "false"), CultureInfo.InvariantCulture);
                
                XmlNodeList xmlPoints = XmlHelper.SelectNodes(reflexElement, "Measurement/XYData");
                // A null node list counts as no samples, leaving pointCount at 0 and the list
                // empty.
                pointCount = (xmlPoints != null) ? xmlPoints.Count : 0;
                if (pointCount > 0) 
                { 
                    foreach (XmlNode node in xmlPoints)
                        this.Add(new XYPoints((XmlElement) node));
                }
            }
            
            /// <summary>
            /// Returns the inner text of the first child matched by elementName, or defaultValue
            /// when the element or the match is null.
            /// </summary>
            private string XmlGetElement(XmlElement element, string elementName, string defaultValue)
            {
                if (element == null) return defaultValue;

                XmlElement range = XmlHelper.SelectSingleNode(element, elementName);
                if (range == null) return defaultValue;
                
                return range.InnerText;
            }

            public short SignalLevel
            {
                get { return this.signalLevel; }
            }
        
            public bool ReflexDetected
            {
                get { return this.reflexDetected; }
            }

            public int PointCount
            {
                get { return this.pointCount; }
            }

            
                        
            public Stimulus SignalType 
            {
                get 
                {
                    return this.signalType;
                }
            }
            
            public Output SignalOutput 
            {
                get 
                {
                    return this.signalOutput;
                }
            }
            
            public Stimulus Frequency 
            {
                get 
                {
                    return this.frequency;
                }
            }
            
            public short Pressure 
            {
                get 
                {
                    return this.pressure;
                }
            }
        
            public ProbeToneFrequency ProbeFreq 
            {
                get {
                return this.probeFreq;
                }
            }
        
            public TestType TestType 
            {
                get {
                return this.testType;
                }                       
            }

            public int DecayValue { get; private set; }

            public int LatencyValue { get; private set; }

            /// <summary>
            /// ReflexWeighting uses this to drop reflexes that have neither samples nor a detected
            /// flag before choosing levels.
            /// </summary>
            public bool IsValid 
            {
                get { return (this.pointCount > 0 || this.ReflexDetected); }
            }
        }  
}
