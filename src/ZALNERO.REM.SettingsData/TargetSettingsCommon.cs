/*
 * Holds the target settings for a fitting prescription in a single
 * FittingPrescriptionCommonSettings object. Nearly all properties pass straight through to that
 * object; only ShowPredictedCurve, TransducerManuallyChanged and TemporaryMode are stored here.
 * Subclasses swap the object for a more specific type and extend the XML form. Equality compares
 * that object plus ShowPredictedCurve, and Clone copies it so that the clone does not share it.
 */
using System;
using System.Xml;
using ZALNERO.Common.FittingPrescription;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.REM.SettingsData
{
    /// <summary>
    /// The ITestSetup color members throw NotSupportedException, and Readonly is fixed at true.
    /// </summary>
    public class TargetSettingsCommon : ICloneable, ITestSetup
    {
        public TargetSettingsCommon(FittingPrescriptionType fp)
        {
            fittingPrescriptionSettings = new FittingPrescriptionCommonSettings(fp);
        }

        public TargetSettingsCommon(FittingPrescriptionType fP, ReserveGain rG)
        {
            fittingPrescriptionSettings = new FittingPrescriptionCommonSettings(fP);
            // The reserve gain is applied after the settings object exists, because it is stored
            // inside that object.
            this.fittingPrescriptionSettings.ReserveGain = rG;
        }

        public FittingPrescriptionCommonSettings FittingPrescriptionSettings
        {
            get { return fittingPrescriptionSettings; }
        }

        /// <summary>
        /// This is the single store behind every pass-through property. It is never null after
        /// construction, but subclasses may replace it with a subtype.
        /// </summary>
        protected FittingPrescriptionCommonSettings fittingPrescriptionSettings;

        public virtual FittingPrescriptionType FittingPrescriptionType
        {
            get { return fittingPrescriptionSettings.FittingPrescriptionType; }
            set { fittingPrescriptionSettings.FittingPrescriptionType = value; }
        }

        public ReserveGain ReserveGain
        {
            get { return this.fittingPrescriptionSettings.ReserveGain; }
            set { this.fittingPrescriptionSettings.ReserveGain = value; }
        }

        bool showPredictedCurve;
        public bool ShowPredictedCurve
        {
            get { return this.showPredictedCurve; }
            set { this.showPredictedCurve = value; }
        }

        public AzimuthAngle HeadOrientation
        {
            get { return fittingPrescriptionSettings.HeadOrientation; }
            set { fittingPrescriptionSettings.HeadOrientation = value; }
        }

        public Age Age
        {
            get { return fittingPrescriptionSettings.Age; }
            set { fittingPrescriptionSettings.Age = value; }
        }

        public ClientType ClientType
        {
            get { return fittingPrescriptionSettings.ClientType; }
            set { fittingPrescriptionSettings.ClientType = value; }
        }
        
        public HearingAidStyle HearingAidType
        {
            get { return (fittingPrescriptionSettings.HearingAidType); }
            set { ((fittingPrescriptionSettings.HearingAidType)) = value; }
        }

        public Transducers TransducerType
        {
            get { return (fittingPrescriptionSettings.Transducer); }
            set { ((fittingPrescriptionSettings.Transducer)) = value; }
        }

        public VentTypes VentSize
        {
            get { return (fittingPrescriptionSettings.VentSize); }
            set { (fittingPrescriptionSettings.VentSize) = value; }
        }

        public HearingAidNumbers HearingAidNumber
        {
            get { return (fittingPrescriptionSettings.HearingAidNumber); }
            set { ((fittingPrescriptionSettings.HearingAidNumber)) = value; }
        }

        public bool TransducerManuallyChanged { get; set; }
        
        /// <summary>
        /// Both accessors throw, so any caller that reaches this through ITestSetup gets
        /// NotSupportedException.
        /// </summary>
        public int ColorLeft
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public int ColorRight
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Reading always returns true. Setting always throws.
        /// </summary>
        public bool Readonly
        {
            get { return true; }
            set { throw new NotSupportedException(); }
        }

        public bool TemporaryMode { get; set; }

        public int Channels
        {
            get { return fittingPrescriptionSettings.Channels; }
            set { fittingPrescriptionSettings.Channels = value; } 
        }

        public RECDType CouplerType
        {
            get { return this.fittingPrescriptionSettings.CouplerType; }
            set { this.fittingPrescriptionSettings.CouplerType = value; }
        }

        #region ICloneable Members

        /// <summary>
        /// TransducerManuallyChanged and TemporaryMode are not compared, so two instances that
        /// differ only in those are still equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            TargetSettingsCommon testobj = obj as TargetSettingsCommon;
            if (testobj == null)
                return false;

            if (!this.fittingPrescriptionSettings.Equals(testobj.fittingPrescriptionSettings))
                return false;
            if (this.showPredictedCurve != testobj.showPredictedCurve)
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public object Clone()
        {
            // MemberwiseClone copies the value fields and auto-properties. The next line gives the
            // clone its own settings object, so changes to either instance do not reach the other.
            TargetSettingsCommon clone = (TargetSettingsCommon)this.MemberwiseClone();
            clone.fittingPrescriptionSettings = (FittingPrescriptionCommonSettings)this.fittingPrescriptionSettings.Clone();
            return clone;
        }
        #endregion

        /// <summary>
        /// Writes only the prescription-type element with ReserveGain inside it. includeNameTag and
        /// generalSettings are not used.
        /// </summary>
        public virtual XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings)
        {
            XmlElement node;
            node = XmlHelper.AddElement(parent, FittingPrescriptionType.ToString());
            XmlHelper.AddElement(node, "ReserveGain").InnerText = this.ReserveGain.ToString();
            return parent;
        }

        public virtual void LoadSettings(XmlElement parent)
        {
            // The element's name must be an exact FittingPrescriptionType name. The name written
            // by GetSettingsAsXml comes from ToString of that enum, so the two match.
            this.FittingPrescriptionType =
                (FittingPrescriptionType)Enum.Parse(typeof(FittingPrescriptionType), parent.FirstChild.Name);            
            this.ReserveGain = (ReserveGain)Enum.Parse(typeof(ReserveGain),
                XmlHelper.SelectSingleNode((System.Xml.XmlElement)parent.FirstChild, "ReserveGain").InnerText);
        }
    }
}
