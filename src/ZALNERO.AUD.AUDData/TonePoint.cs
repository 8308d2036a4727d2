/*
 * Represents one audiogram tone point at a single frequency, holding a masked side (threshold
 * intensity, masker level, status) and an unmasked side (intensity, status). int.MinValue stored
 * in a double marks an unset value, and the Has... properties test against it. Intensity and
 * GetMostValuableIntensity prefer the masked threshold when both masked values are set. SaveAsXML
 * and the XmlNode constructor form a round trip that uses the same element names. CompareTo orders
 * points by frequency.
 */
using System;
using System.Xml;
using ZALNERO.Common.AudiogramSuiteAndModuleInterface;
using ZALNERO.Common.XmlTools;
using ZALNERO.AUD.AUDCommon;

namespace ZALNERO.AUD.AUDData
{
    public class TonePoint : IComparable, ICloneable
    {
        /// <summary>
        /// Defaults to the enum's zero value unless the XML constructor or the setter assigns it.
        /// </summary>
        protected MaskingStatusColor correctlyMasked;

        /// <summary>
        /// int.MinValue (-2147483648) is the "not set" marker for every intensity field below. A
        /// real value equal to it would read as missing.
        /// </summary>
        protected double frequency = int.MinValue;
        protected double maskedThersholdIntensity = int.MinValue;
        protected double maskedThresholdIntensityMask = int.MinValue;
        protected ThresholdStatus maskedThresholdStatus = ThresholdStatus.NotRequested;
        protected ConductionTypes maskingConduction = ConductionTypes.None;

        protected double unmaskedIntensity = int.MinValue;
        protected ThresholdStatus umaskedThresholdStatus = ThresholdStatus.NotRequested;
        protected string strComment = "";
        protected string strTransducer = "Unknown";

        public TonePoint(double frequency, double intensity, double intensityMask, ThresholdStatus status,
            string strTransducer, ConductionTypes MaskingConductionTyps)
        {
            this.maskingConduction = MaskingConductionTyps;

            this.frequency = frequency;
            this.strTransducer = strTransducer;
            // Reads the field back through its own property, so correctlyMasked keeps its default
            // here.
            this.correctlyMasked = this.CorrectlyMasked;

            // A masker level decides the side. (1000, 40, 60, Normal) fills the masked side with
            // 40 and 60, and the unmasked side stays unset, so HasUnmaskedThreshold is false. With
            // intensityMask int.MinValue, 40 goes to the unmasked side instead.
            if (intensityMask != int.MinValue)
            {
                maskedThersholdIntensity = intensity;
                maskedThresholdIntensityMask = intensityMask;
                maskedThresholdStatus = status;
            }
            else
            {
                unmaskedIntensity = intensity;
                umaskedThresholdStatus = status;
            }

        }
        public TonePoint(XmlNode tonePointNode, System.Globalization.CultureInfo cu)
        {
            // Parses numbers with the given culture, which must match the culture SaveAsXML used,
            // or values with decimals may parse wrongly or fail.
            this.Frequency = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Frequency").InnerText, cu);
            this.MaskedThersholdIntensity = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityMT").InnerText, cu);
            this.MaskedThresholdIntensityMasked = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityMTMasked").InnerText, cu);
            // Enum.Parse throws if the text is not a ThresholdStatus name.
            this.MaskedThresholdStatus = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "StatusMT").InnerText);
            this.UnmaskedIntensity = double.Parse(XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "IntensityUT").InnerText, cu);
            this.UmaskedThresholdStatus = (ThresholdStatus)Enum.Parse(typeof(ThresholdStatus), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "StatusUT").InnerText);
            this.Comment = XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Comment").InnerText;
            this.Transducer = XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "Transducer").InnerText;
            // MaskingConductionTypes and CorrectlyMasked are optional; when absent, the fields
            // keep their defaults.
            if (XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "MaskingConductionTypes") != null)
            {
                this.maskingConduction = (ConductionTypes)Enum.Parse(typeof(ConductionTypes), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "MaskingConductionTypes").InnerText);
            }
            if (XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "CorrectlyMasked") != null)
            {
                this.correctlyMasked = (MaskingStatusColor)Enum.Parse(typeof(MaskingStatusColor), XmlHelper.SelectSingleNode((XmlElement)tonePointNode, "CorrectlyMasked").InnerText);
            }

            // A missing IsAutoTestPoint element reads as false.
            IsAutoTestPoint = XmlHelper.ReadValue((XmlElement)tonePointNode, "IsAutoTestPoint", false);
        }

        public string Comment
        {
            get { return strComment; }
            set { strComment = value; }
        }
        public string Transducer
        {
            get { return strTransducer; }
            set { strTransducer = value; }
        }
        public double MaskedThersholdIntensity
        {
            get { return maskedThersholdIntensity; }
            set { maskedThersholdIntensity = value; }
        }
        public double MaskedThresholdIntensityMasked
        {
            get { return maskedThresholdIntensityMask; }
            set { maskedThresholdIntensityMask = value; }
        }
        public ThresholdStatus MaskedThresholdStatus
        {
            get { return maskedThresholdStatus; }
            set { maskedThresholdStatus = value; }
        }
        public ConductionTypes MaskingConduction
        {
            get { return maskingConduction; }
            set { maskingConduction = value; }
        }
        public double UnmaskedIntensity
        {
            get { return unmaskedIntensity; }
            set { unmaskedIntensity = value; }
        }
        public ThresholdStatus UmaskedThresholdStatus
        {
            get { return umaskedThresholdStatus; }
            set { umaskedThresholdStatus = value; }
        }

        public MaskingStatusColor CorrectlyMasked
        {
            get { return correctlyMasked; }
            set { correctlyMasked = value; }
        }
        /// <summary>
        /// Returns the masked threshold only when both the masked intensity and the masker level
        /// are set. Otherwise it returns the unmasked intensity, which may itself be int.MinValue.
        /// </summary>
        public double Intensity
        {
            get
            {
                if (!this.HasMaskedThreshold)
                    return this.UnmaskedIntensity;
                else
                    return this.MaskedThersholdIntensity;
            }
        }
        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
        public bool IsAutoTestPoint { get; set; }

        public bool HasMaskedThreshold
        {
            get
            {

                // Both values must be set. A masked intensity without a masker level counts as no
                // masked threshold.
                return (this.MaskedThersholdIntensity != int.MinValue) &&
                    (this.maskedThresholdIntensityMask != int.MinValue);
            }
        }
        public bool HasUnmaskedThreshold => this.UnmaskedIntensity != int.MinValue;
        public bool HasMaskedBSAConditions
        {
            get
            {
                // Example: masked threshold 40 with masker 60, and unmasked 40, gives true. An
                // unmasked value of 45 gives false.
                return ((this.HasMaskedThreshold) && (this.HasUnmaskedThreshold) &&
                        (this.MaskedThersholdIntensity == this.UnmaskedIntensity));
            }
        }
        /// <summary>
        /// Leaves every intensity at int.MinValue and both statuses at NotRequested.
        /// </summary>
        internal TonePoint() { }

        /// <summary>
        /// Gives the same result as the Intensity property.
        /// </summary>
        public Double GetMostValuableIntensity()
        {
            if (!HasMaskedThreshold)
            {
                return this.UnmaskedIntensity;
            }
            else
            {
                return this.MaskedThersholdIntensity;
            }
        }
        /// <summary>
        /// Returns the masker level, not the threshold, when a masked threshold exists. Otherwise
        /// it falls back to the unmasked threshold intensity.
        /// </summary>
        public double GetMostValuableMaskedIntensity()
        {
            if (!HasMaskedThreshold)
            {
                return this.UnmaskedIntensity;
            }
            else
            {
                return this.maskedThresholdIntensityMask;
            }
        }

        /// <summary>
        /// Unset values are written literally as -2147483648, so reading them back keeps the Has...
        /// properties false.
        /// </summary>
        public virtual void SaveAsXML(XmlElement toneElement, System.Globalization.CultureInfo cu)
        {
            XmlElement tonePointNode = XmlHelper.AddElement(toneElement, "TonePoint");
            XmlHelper.AddElement(tonePointNode, "Frequency", this.Frequency.ToString(cu));
            XmlHelper.AddElement(tonePointNode, "IntensityMT", this.MaskedThersholdIntensity.ToString(cu));
            XmlHelper.AddElement(tonePointNode, "IntensityMTMasked", this.MaskedThresholdIntensityMasked.ToString(cu));
            XmlHelper.AddElement(tonePointNode, "StatusMT", this.MaskedThresholdStatus.ToString());
            XmlHelper.AddElement(tonePointNode, "IntensityUT", this.UnmaskedIntensity.ToString(cu));
            XmlHelper.AddElement(tonePointNode, "StatusUT", this.UmaskedThresholdStatus.ToString());
            XmlHelper.AddElement(tonePointNode, "Comment", this.Comment);
            // A null transducer is written as an empty string.
            XmlHelper.AddElement(tonePointNode, "Transducer", this.Transducer ?? "");
            XmlHelper.AddElement(tonePointNode, "MaskingConductionTypes", this.MaskingConduction.ToString());
            XmlHelper.AddElement(tonePointNode, "CorrectlyMasked", this.correctlyMasked.ToString());

            XmlHelper.WriteValue(tonePointNode, "IsAutoTestPoint", this.IsAutoTestPoint);
        }

        #region IComparable Members
        /// <summary>
        /// Compares frequency only, so points at the same frequency compare as equal. A
        /// non-TonePoint argument throws InvalidCastException, and null throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(Object obj)
        {
            if (this.frequency > ((TonePoint)obj).frequency)
                return 1;
            if (this.frequency < ((TonePoint)obj).frequency)
                return -1;
            return 0;
        }
        #endregion
        #region ICloneable Members
        /// <summary>
        /// Shallow copy. The fields declared here are numbers, enums, a bool and strings, so the
        /// copy shares no mutable state with the original through them.
        /// </summary>
        public Object Clone()
        {
            return (this.MemberwiseClone() as TonePoint);
        }
        #endregion
    }
}
