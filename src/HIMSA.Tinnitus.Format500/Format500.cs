using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace HIMSA.Tinnitus.Format500
{
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.himsa.com/measurement/Tinnitus/500")]
    [XmlRootAttribute(Namespace = "http://www.himsa.com/measurement/Tinnitus/500", IsNullable = false)]
    public class TinnitusMeasurementData
    {
        private TinnitusMeasurementNotes_Type tinnitusMeasurementNotesField;

        private MeasurementEquipment_Type tinnitusMeasurementEquipmentField;

        private TinnitusPitchMatch_Type[] tinnitusPitchMatchField;

        private TinnitusLoudnessMatch_Type[] tinnitusLoudnessMatchField;

        private MinimumMaskingLevel_Type[] minimumMaskingLevelField;

        private ResidualInhibition_Type[] residualInhibitionField;

        private string versionField;

        public TinnitusMeasurementData()
        {
            this.versionField = "500";
        }

        /// <remarks/>
        public TinnitusMeasurementNotes_Type TinnitusMeasurementNotes
        {
            get
            {
                return this.tinnitusMeasurementNotesField;
            }
            set
            {
                this.tinnitusMeasurementNotesField = value;
            }
        }

        /// <remarks/>
        public MeasurementEquipment_Type TinnitusMeasurementEquipment
        {
            get
            {
                return this.tinnitusMeasurementEquipmentField;
            }
            set
            {
                this.tinnitusMeasurementEquipmentField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("TinnitusPitchMatch")]
        public TinnitusPitchMatch_Type[] TinnitusPitchMatch
        {
            get
            {
                return this.tinnitusPitchMatchField;
            }
            set
            {
                this.tinnitusPitchMatchField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("TinnitusLoudnessMatch")]
        public TinnitusLoudnessMatch_Type[] TinnitusLoudnessMatch
        {
            get
            {
                return this.tinnitusLoudnessMatchField;
            }
            set
            {
                this.tinnitusLoudnessMatchField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("MinimumMaskingLevel")]
        public MinimumMaskingLevel_Type[] MinimumMaskingLevel
        {
            get
            {
                return this.minimumMaskingLevelField;
            }
            set
            {
                this.minimumMaskingLevelField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute("ResidualInhibition")]
        public ResidualInhibition_Type[] ResidualInhibition
        {
            get
            {
                return this.residualInhibitionField;
            }
            set
            {
                this.residualInhibitionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute(DataType = "integer")]
        public string Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }
    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://www.himsa.com/measurement/Tinnitus/500")]
    public class TinnitusMeasurementNotes_Type
    {

        private string otherMeasurementNotesField;
        
        private TinnitusPerceptionLocation_Type tinnitusPerceptionLocationField;

        private bool tinnitusPerceptionLocationFieldSpecified;

        private TinnitusTemporalCharacteristic_Type tinnitusTemporalCharacteristicField;

        private bool tinnitusTemporalCharacteristicFieldSpecified;
        /// <remarks/>
        public TinnitusPerceptionLocation_Type TinnitusPerceptionLocation
        {
            get
            {
                return this.tinnitusPerceptionLocationField;
            }
            set
            {
                this.tinnitusPerceptionLocationField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TinnitusPerceptionLocationSpecified
        {
            get
            {
                return this.tinnitusPerceptionLocationFieldSpecified;
            }
            set
            {
                this.tinnitusPerceptionLocationFieldSpecified = value;
            }
        }

        /// <remarks/>
        public TinnitusTemporalCharacteristic_Type TinnitusTemporalCharacteristic
        {
            get
            {
                return this.tinnitusTemporalCharacteristicField;
            }
            set
            {
                this.tinnitusTemporalCharacteristicField = value;
            }
        }

        /// <remarks/>
        [XmlIgnoreAttribute()]
        public bool TinnitusTemporalCharacteristicSpecified
        {
            get
            {
                return this.tinnitusTemporalCharacteristicFieldSpecified;
            }
            set
            {
                this.tinnitusTemporalCharacteristicFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string OtherMeasurementNotes
        {
            get
            {
                return this.otherMeasurementNotesField;
            }
            set
            {
                this.otherMeasurementNotesField = value;
            }
        }
    }
}
