namespace HIMSA.RealEar.Format502
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class RealEarCouplerDifference
    {

        private RECDMeasurementConditions rECDMeasurementConditionsField;

        private MeasurementPoint[] earField;

        private MeasurementPoint[] couplerField;

        /// <remarks/>
        public RECDMeasurementConditions RECDMeasurementConditions
        {
            get
            {
                return this.rECDMeasurementConditionsField;
            }
            set
            {
                this.rECDMeasurementConditionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ear")]
        public MeasurementPoint[] Ear
        {
            get
            {
                return this.earField;
            }
            set
            {
                this.earField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Coupler")]
        public MeasurementPoint[] Coupler
        {
            get
            {
                return this.couplerField;
            }
            set
            {
                this.couplerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class RECDMeasurementConditions
    {

        private int manufacturerCodeField;

        private int deviceTypeCodeField;

        private SignalType signalTypeField;

        private SignalOutputType signalOutputField;

        private decimal signalLevelField;

        private bool signalLevelFieldSpecified;

        private int signalFrequencyField;

        private int stimulusDurationField;

        private CouplerType couplerTypeField;

        private bool couplerTypeFieldSpecified;

        private CouplerAdapter couplerAdapterField;

        private bool couplerAdapterFieldSpecified;

        private RECDOrigin rECDOriginField;

        private bool rECDOriginFieldSpecified;

        private EarPiece earPieceField;

        private bool earPieceFieldSpecified;

        private TransducerType transducerTypeField;

        private bool transducerTypeFieldSpecified;

        private string transducerIDField;

        private HearingInstrumentType hearingInstrumentTypeField;

        private bool hearingInstrumentTypeFieldSpecified;

        private AcousticalParameters acousticalParametersField;

        private bool acousticalParametersFieldSpecified;

        private System.DateTime measurementDateField;

        private bool measurementDateFieldSpecified;

        private MeasurementMode measurementModeField;

        private bool measurementModeFieldSpecified;

        private MeasurementIdentification measurementIdentificationField;

        private MeasurementResolution measurementResolutionField;

        /// <remarks/>
        public int ManufacturerCode
        {
            get
            {
                return this.manufacturerCodeField;
            }
            set
            {
                this.manufacturerCodeField = value;
            }
        }

        /// <remarks/>
        public int DeviceTypeCode
        {
            get
            {
                return this.deviceTypeCodeField;
            }
            set
            {
                this.deviceTypeCodeField = value;
            }
        }

        /// <remarks/>
        public SignalType SignalType
        {
            get
            {
                return this.signalTypeField;
            }
            set
            {
                this.signalTypeField = value;
            }
        }

        /// <remarks/>
        public SignalOutputType SignalOutput
        {
            get
            {
                return this.signalOutputField;
            }
            set
            {
                this.signalOutputField = value;
            }
        }

        /// <remarks/>
        public decimal SignalLevel
        {
            get
            {
                return this.signalLevelField;
            }
            set
            {
                this.signalLevelField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignalLevelSpecified
        {
            get
            {
                return this.signalLevelFieldSpecified;
            }
            set
            {
                this.signalLevelFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int SignalFrequency
        {
            get
            {
                return this.signalFrequencyField;
            }
            set
            {
                this.signalFrequencyField = value;
            }
        }

        /// <remarks/>
        public int StimulusDuration
        {
            get
            {
                return this.stimulusDurationField;
            }
            set
            {
                this.stimulusDurationField = value;
            }
        }

        /// <remarks/>
        public CouplerType CouplerType
        {
            get
            {
                return this.couplerTypeField;
            }
            set
            {
                this.couplerTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CouplerTypeSpecified
        {
            get
            {
                return this.couplerTypeFieldSpecified;
            }
            set
            {
                this.couplerTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public CouplerAdapter CouplerAdapter
        {
            get
            {
                return this.couplerAdapterField;
            }
            set
            {
                this.couplerAdapterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CouplerAdapterSpecified
        {
            get
            {
                return this.couplerAdapterFieldSpecified;
            }
            set
            {
                this.couplerAdapterFieldSpecified = value;
            }
        }

        /// <remarks/>
        public RECDOrigin RECDOrigin
        {
            get
            {
                return this.rECDOriginField;
            }
            set
            {
                this.rECDOriginField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RECDOriginSpecified
        {
            get
            {
                return this.rECDOriginFieldSpecified;
            }
            set
            {
                this.rECDOriginFieldSpecified = value;
            }
        }

        /// <remarks/>
        public EarPiece EarPiece
        {
            get
            {
                return this.earPieceField;
            }
            set
            {
                this.earPieceField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EarPieceSpecified
        {
            get
            {
                return this.earPieceFieldSpecified;
            }
            set
            {
                this.earPieceFieldSpecified = value;
            }
        }

        /// <remarks/>
        public TransducerType TransducerType
        {
            get
            {
                return this.transducerTypeField;
            }
            set
            {
                this.transducerTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransducerTypeSpecified
        {
            get
            {
                return this.transducerTypeFieldSpecified;
            }
            set
            {
                this.transducerTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string TransducerID
        {
            get
            {
                return this.transducerIDField;
            }
            set
            {
                this.transducerIDField = value;
            }
        }

        /// <remarks/>
        public HearingInstrumentType HearingInstrumentType
        {
            get
            {
                return this.hearingInstrumentTypeField;
            }
            set
            {
                this.hearingInstrumentTypeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HearingInstrumentTypeSpecified
        {
            get
            {
                return this.hearingInstrumentTypeFieldSpecified;
            }
            set
            {
                this.hearingInstrumentTypeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public AcousticalParameters AcousticalParameters
        {
            get
            {
                return this.acousticalParametersField;
            }
            set
            {
                this.acousticalParametersField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcousticalParametersSpecified
        {
            get
            {
                return this.acousticalParametersFieldSpecified;
            }
            set
            {
                this.acousticalParametersFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime MeasurementDate
        {
            get
            {
                return this.measurementDateField;
            }
            set
            {
                this.measurementDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeasurementDateSpecified
        {
            get
            {
                return this.measurementDateFieldSpecified;
            }
            set
            {
                this.measurementDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        public MeasurementMode MeasurementMode
        {
            get
            {
                return this.measurementModeField;
            }
            set
            {
                this.measurementModeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeasurementModeSpecified
        {
            get
            {
                return this.measurementModeFieldSpecified;
            }
            set
            {
                this.measurementModeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public MeasurementIdentification MeasurementIdentification
        {
            get
            {
                return this.measurementIdentificationField;
            }
            set
            {
                this.measurementIdentificationField = value;
            }
        }

        /// <remarks/>
        public MeasurementResolution MeasurementResolution
        {
            get
            {
                return this.measurementResolutionField;
            }
            set
            {
                this.measurementResolutionField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class MeasurementPoint
    {

        private int frequencyField;

        private decimal levelField;

        /// <remarks/>
        public int Frequency
        {
            get
            {
                return this.frequencyField;
            }
            set
            {
                this.frequencyField = value;
            }
        }

        /// <remarks/>
        public decimal Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }
    }
}
