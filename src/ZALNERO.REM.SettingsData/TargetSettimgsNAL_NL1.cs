/*
 * Stores the NAL_NL1 target settings and writes them to XML or reads them back. The constructor
 * replaces the base class's settings object with a Settings_NAL_NL1 instance. The extra properties
 * reach that instance through casts, while the inherited properties use it through the base field.
 * GetSettingsAsXml appends an element named after the prescription type, and LoadSettings expects
 * that element as the first child of the parent it receives.
 */
using System;
using ZALNERO.Common.FittingPrescription;
using System.Xml;
using ZALNERO.Common.XmlTools;

namespace ZALNERO.REM.SettingsData
{
    public class TargetSettimgsNAL_NL1 : TargetSettingsCommon
    {
        public TargetSettimgsNAL_NL1()
            : base(FittingPrescriptionType.NAL_NL1)
        {
            // This replaces the object the base constructor created. Every "as Settings_NAL_NL1"
            // cast below depends on it: if the field held any other type, the cast would return
            // null and each of those properties would throw NullReferenceException.
            this.fittingPrescriptionSettings = new Settings_NAL_NL1();
            // This uses the setter inherited from the base class, which stores the value in the
            // new settings object. The value then takes part in that object's Equals, even though
            // the getter below ignores it.
            FittingPrescriptionType = FittingPrescriptionType.NAL_NL1;
        }

        /// <summary>
        /// Only the getter is overridden, so it returns NAL_NL1 whatever the settings object holds.
        /// Assignments still reach the base setter.
        /// </summary>
        public override FittingPrescriptionType FittingPrescriptionType
        {
            get { return FittingPrescriptionType.NAL_NL1; }
        }
        public int WideBandCompressionThresshold
        {
            get { return (fittingPrescriptionSettings as Settings_NAL_NL1).WideBandCompressionThresshold; }
            set { (fittingPrescriptionSettings as Settings_NAL_NL1).WideBandCompressionThresshold = value; }
        }

        public TubingNAL_NL1 Tubing
        {                                
            get { return (fittingPrescriptionSettings as Settings_NAL_NL1).Tubing; }
            set { (fittingPrescriptionSettings as Settings_NAL_NL1).Tubing = value; }
        }

        public LimitNAL_NL1 Limit
        {
            get { return (fittingPrescriptionSettings as Settings_NAL_NL1).Limit; }
            set { (fittingPrescriptionSettings as Settings_NAL_NL1).Limit = value; }
        }

        public bool UseBCValues
        {
            get { return (fittingPrescriptionSettings as Settings_NAL_NL1).UseBCValues; }
            set { (fittingPrescriptionSettings as Settings_NAL_NL1).UseBCValues = value; }
        }
        

        /// <summary>
        /// The child element's name comes from the fixed getter, so it is always "NAL_NL1".
        /// includeNameTag is not used. The method returns parent, not the new element.
        /// </summary>
        public override XmlElement GetSettingsAsXml(XmlElement parent, bool includeNameTag, bool generalSettings)
        {
            XmlElement node = XmlHelper.AddElement(parent, FittingPrescriptionType.ToString());
            XmlHelper.AddElement(node, "ReserveGain", this.ReserveGain.ToString());
            XmlHelper.AddElement(node, "HeadOrientation", this.HeadOrientation.ToString());
            XmlHelper.AddElement(node, "HearingAidNumber", this.HearingAidNumber.ToString());
            XmlHelper.AddElement(node, "HearingAidType", this.HearingAidType.ToString());
            XmlHelper.AddElement(node, "Limit", this.Limit.ToString());
            XmlHelper.AddElement(node, "Tubing", this.Tubing.ToString());
            XmlHelper.AddElement(node, "VentSize", this.VentSize.ToString());
            XmlHelper.AddElement(node, "Transducer", this.TransducerType.ToString());
            XmlHelper.AddElement(node, "WideBandCompressionThresshold", this.WideBandCompressionThresshold.ToString());
            // The value is lower-cased to "true" or "false". bool.Parse in LoadSettings accepts
            // either case.
            XmlHelper.AddElement(node, "UseBCValues", this.UseBCValues.ToString().ToLower());
            // For general settings, Age and ClientType are left out. This is why LoadSettings
            // treats both as optional.
            if (!generalSettings)
            {
                XmlHelper.AddElement(node, "Age", this.Age.ToString());
                XmlHelper.AddElement(node, "ClientType", this.ClientType.ToString());
            }

            // Channels is written and read through the WriteValue/ReadValue pair, not through
            // AddElement and SelectSingleNode like the fields above.
            XmlHelper.WriteValue(node, "Channels", Channels);
            return parent;
        }
        /// <summary>
        /// Each required element is read with Enum.Parse or int.Parse on its InnerText. If an
        /// element is missing, the InnerText access on null throws. Fields assigned before the
        /// missing one keep their new values.
        /// </summary>
        public override void LoadSettings(XmlElement parent)
        {
            XmlElement node = (XmlElement)parent.FirstChild;
            FittingPrescriptionType = Common.FittingPrescription.FittingPrescriptionType.NAL_NL1;
            ReserveGain = (ReserveGain)Enum.Parse(typeof(ReserveGain), XmlHelper.SelectSingleNode(node, "ReserveGain").InnerText);
            HeadOrientation = (AzimuthAngle)Enum.Parse(typeof(AzimuthAngle), XmlHelper.SelectSingleNode(node, "HeadOrientation").InnerText);
            HearingAidNumber = (HearingAidNumbers)Enum.Parse(typeof(HearingAidNumbers), XmlHelper.SelectSingleNode(node, "HearingAidNumber").InnerText);
            HearingAidType = (HearingAidStyle)Enum.Parse(typeof(HearingAidStyle), XmlHelper.SelectSingleNode(node, "HearingAidType").InnerText);
            Limit = (LimitNAL_NL1)Enum.Parse(typeof(LimitNAL_NL1), XmlHelper.SelectSingleNode(node, "Limit").InnerText);
            Tubing = (TubingNAL_NL1)Enum.Parse(typeof(TubingNAL_NL1), XmlHelper.SelectSingleNode(node, "Tubing").InnerText);
            VentSize = (VentTypes)Enum.Parse(typeof(VentTypes), XmlHelper.SelectSingleNode(node, "VentSize").InnerText);
            this.WideBandCompressionThresshold = int.Parse(XmlHelper.SelectSingleNode(node, "WideBandCompressionThresshold").InnerText);
            TransducerType = (Transducers)Enum.Parse(typeof(Transducers), XmlHelper.SelectSingleNode(node, "Transducer").InnerText);
            this.UseBCValues = bool.Parse(XmlHelper.SelectSingleNode(node, "UseBCValues").InnerText);
            // Age and ClientType are assigned only when present, so a general-settings document
            // keeps the current values.
            if (XmlHelper.SelectSingleNode(node, "Age") != null)
            {
                Age = (Age)Enum.Parse(typeof(Age), XmlHelper.SelectSingleNode(node, "Age").InnerText);
            }
            if (XmlHelper.SelectSingleNode(node, "ClientType") != null)
            {
                ClientType = (ClientType)Enum.Parse(typeof(ClientType), XmlHelper.SelectSingleNode(node, "ClientType").InnerText);
            }
            Channels = XmlHelper.ReadValue(node, "Channels", 4);
        }
    }
}
