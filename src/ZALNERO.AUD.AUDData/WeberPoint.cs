/*
 * Stores one Weber result point with an integer frequency, an intensity, a threshold status and an
 * input type. Points order by frequency only, which WeberData relies on when it sorts its curve.
 * Clone returns a field-by-field copy, which is independent here because every field is a number
 * or an enum.
 */
using System;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;

namespace ZALNERO.AUD.AUDData
{
    public class WeberPoint : IComparable, ICloneable
    {
        protected InputTypes input;
        /// <summary>
        /// int.MinValue marks frequency and intensity as unset.
        /// </summary>
        protected int frequency = int.MinValue;
        protected double intensity = int.MinValue;
        protected ThresholdStatus status = ThresholdStatus.NotRequested;

        public WeberPoint(int frequency, double intensity, ThresholdStatus status, InputTypes input)
        {
            this.frequency = frequency;
            this.intensity = intensity;
            this.status = status;
            this.input = input;
        }

        /// <summary>
        /// Leaves frequency and intensity at int.MinValue, status at NotRequested, and input at its
        /// zero value. WeberData.LoadData fills them in afterwards.
        /// </summary>
        public WeberPoint() { }


        public InputTypes Input
        {
            get { return input; }
            set { input = value; }
        }
        public double Intensity
        {
            get { return intensity; }
            set { intensity = value; }
        }
        public ThresholdStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public int Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }


        #region IComparable Members

        /// <summary>
        /// Points at the same frequency return 0. A non-WeberPoint argument throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (this.frequency > ((WeberPoint)obj).frequency)
                return 1;
            if (this.frequency < ((WeberPoint)obj).frequency)
                return -1;
            return 0;
        }
        #endregion
        #region ICloneable Members

        public Object Clone()
        {
            return (this.MemberwiseClone() as WeberPoint);
        }
        #endregion
    }
}
