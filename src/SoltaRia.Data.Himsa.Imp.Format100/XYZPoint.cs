/*
 * XYZPoint holds a pressure X, an admittance magnitude Y and a phase Z in degrees, and derives
 * rectangular components from them for several output types. ComplVal and the types built on it
 * scale the components by 100. AdmittanceValuePointMeasuredType reports them unscaled, with the
 * pressure rounded to an integer. Equality compares only X, Y and Z.
 */
using System;
using System.Globalization;

namespace SoltaRia.Data.Himsa.Imp.Format100
{
    using Format501 = HIMSA.Admittance.Format501;

    class XYZPoint
    {
        private readonly double daPaX;
        private readonly double mmhoY;
        private readonly double phaseZ;
        private readonly Format501.Unit_Type unit;

        public static double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        public static double RadianToDegree(double angle)
        {
            return (angle * (180.0 / Math.PI));
        }

        /// <summary>
        /// This constructor leaves unit at its default value.
        /// </summary>
        public XYZPoint(double daPaX, double mmhoY, double phaseZ)
        {
            this.daPaX = daPaX;
            this.mmhoY = mmhoY;
            this.phaseZ = phaseZ;
        }

        /// <summary>
        /// creates a point member
        /// </summary>
        /// <param name="x">x = mmho or daPa</param>
        /// <param name="y">y = mmho or daPa</param>
        /// <param name="z">z = degree</param>
        /// <param name="unit">unit of the values</param>
        public XYZPoint(double x, double y, double z, Format501.Unit_Type unit)
        {
            this.unit = unit;
            daPaX = x;
            mmhoY = y;
            phaseZ = z;
        }

        public double Y
        {
            get { return mmhoY; }
        }

        public double X
        {
            get { return daPaX; }
        }

        public double Z
        {
            get { return phaseZ; }
        }
        
        public TCompliance Complience
        {
            get
            {
                return new TCompliance(new TComplUnit(EUnit.milli_mho, EUnit.milli_mho),
                                       ComplVal);
            }
        }

        /// <summary>
        /// Pairs the unchanged pressure X with the scaled components from ComplVal.
        /// </summary>
        public TComplPoint ComplPoint
        {
            get { return new TComplPoint(daPaX, ComplVal); }
        }

        // Instead of (e.g.) pt1.mhoY * 100 * Math.Cos(ToRadians(pt1.phaseZ)) we have 
        // a helper method in this class. This will remove unneccessary typos.
        public TComplVal ComplVal
        {
            get
            {
                // Cosine part first and sine part second, each times 100; for Y = 1.2 and Z = 90
                // this is roughly (0, 120).
                double x = mmhoY * 100 * Math.Cos(DegreeToRadian(phaseZ));
                double y = mmhoY * 100 * Math.Sin(DegreeToRadian(phaseZ));
                return new TComplVal(x, y);
            }
        }

        public Format501.AdmittanceValuePointMeasured_Type AdmittanceValuePointMeasuredType
        {
            get
            {
                double phase = Z;
                // Pressure adds 0.5 before Convert.ToInt32, which rounds to the nearest integer
                // with halves going to even. X = 12.4 gives 12.9 and so 13, while X = 12.0 gives
                // 12.5 and so 12.
                return new Format501.AdmittanceValuePointMeasured_Type()
                {
                    G = Convert.ToDecimal(Y * Math.Cos(DegreeToRadian(phase)), CultureInfo.InvariantCulture),
                    B = Convert.ToDecimal(Y * Math.Sin(DegreeToRadian(phase)), CultureInfo.InvariantCulture),

                    Pressure = Convert.ToInt32(X + 0.5, CultureInfo.InvariantCulture)
                };
            }
        }

        public override bool Equals(object obj)
        {
            XYZPoint pt2 = obj as XYZPoint;
            if (pt2 == null)
                return false;

            // Compares all three doubles exactly; unit is not part of equality.
            return (pt2.X == X && pt2.Y == Y && pt2.Z == Z);

        }
        public override int GetHashCode()
        {
            // Sums the three hashes, so points that are equal under Equals get the same hash.
            return daPaX.GetHashCode()
                + mmhoY.GetHashCode()
                + phaseZ.GetHashCode()
                ;
        }

    }
}
