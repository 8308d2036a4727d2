/*
 * XYPoints holds one reflex sample as a time X and a magnitude Y at a fixed 90 degree phase. It
 * converts the sample into a binary reflex point and a Format501 measured point. Both conversions
 * split Y into a cosine part and a sine part, so at 90 degrees nearly all of Y ends up in the sine
 * part.
 */
using System;
using System.Globalization;
using System.Xml;
using SoltaRia.DependenciesCloned.XmlTools;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    using Format501 = HIMSA.Admittance.Format501;

    /// <summary>
    /// XYPoints deals with reflex measurement points
    /// </summary>
    class XYPoints
    {
        public static double DegreeToRadian( double angle)
        {
            return Math.PI * angle / 180.0;
        }

        public static double RadianToDegree(double angle)
        {
            return (angle * (180.0 / Math.PI));
        }

        /// <summary>
        /// Both coordinates start as the undefined marker, so a point built from a null element
        /// keeps that value.
        /// </summary>
        protected double x = NoahDefinitions.UndefInt;
        protected double y = NoahDefinitions.UndefInt;

        protected double phaseZ = 90.0;

        public XYPoints(double x,double y)
        {
            this.x = x;
            this.y = y;
        }

        public XYPoints(XmlElement pointElement)
        {
            if (pointElement == null)
                return;

            XmlElement x =  XmlHelper.SelectSingleNode(pointElement, "X");
            this.x = Convert.ToDouble(((x != null) ? x.InnerText : "-32767"), CultureInfo.InvariantCulture);
            x = XmlHelper.SelectSingleNode(pointElement, "Y");
            this.y = Convert.ToDouble(((x != null) ? x.InnerText : "-32767"), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert to NOAH binary structure 20 bytes
        /// </summary>
        public TReflexPoint TReflexPoint
        {
            get
            {
                // The binary point uses x unchanged together with the scaled components from
                // TComplVal_mlx100.
                return new TReflexPoint(x, TComplVal_mlx100);
            }
        }

        public Format501.ReflexValuePointMeasured_Type ReflexValuePointMeasured
        {
            get
            {
                double dby = 0.0;
                double dbg = 0.0;
                
                    {
                    // dby takes the cosine part and dbg the sine part; with phaseZ at 90 this
                    // gives dby ≈ 0 and dbg = y, so DeltaB carries the magnitude.
                    dby += y*Math.Cos(DegreeToRadian( phaseZ));
                    dbg += y*Math.Sin(DegreeToRadian( phaseZ));
                    }
                

                // For X = 250 the Time is 0.25. DeltaG and DeltaB stay unscaled, unlike
                // TComplVal_mlx100.
                var pt = new Format501.ReflexValuePointMeasured_Type
                                               {
                                                   // the /1000 converts milliseconds into seconds
                                                   DeltaB = Convert.ToDecimal(dbg, CultureInfo.InvariantCulture),
                                                   DeltaG = Convert.ToDecimal(dby, CultureInfo.InvariantCulture),
                                                   Time = Convert.ToDecimal(X, CultureInfo.InvariantCulture) / 1000
                                               };

                return pt;
            }
        }

        /// <summary>
        /// Convert to compliance in millimho 
        /// </summary>
        public TComplVal TComplVal_mlx100
        {

            get
            {
                // Same split as ReflexValuePointMeasured but multiplied by 100, with the cosine
                // part first; for example, y = 0.05 gives approximately (0, 5).
                double tmy = y * 100.0 * Math.Cos(DegreeToRadian( phaseZ));
                double tmx = y * 100.0 * Math.Sin(DegreeToRadian( phaseZ));
                return new TComplVal(tmy, tmx);
            }
        }

        public double Y
        {
            get { return y; }
        }

        public double X
        {
            get { return x; }
        }
    }
}
