namespace HIMSA.RealEar.Format502
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class MeasurementConditions
    {

        private int manufacturerCodeField;

        private int deviceTypeCodeField;

        private SignalType signalTypeField;

        private SignalOutputType signalOutputField;

        private decimal signalLevelField;

        private bool signalLevelFieldSpecified;

        private int signalFrequencyField;

        private int stimulusDurationField;

        private int lowPercentileField;

        private int middlePercentileField;

        private int highPercentileField;

        private bool useRealEarCouplerField;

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

        private int freeFieldAngleField;

        private HearingInstrumentType hearingInstrumentTypeField;

        private bool hearingInstrumentTypeFieldSpecified;

        private ReferenceMicrophonePosition referenceMicrophonePositionField;

        private bool referenceMicrophonePositionFieldSpecified;

        private UnaidedOrigin unaidedOriginField;

        private bool unaidedOriginFieldSpecified;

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
        public int LowPercentile
        {
            get
            {
                return this.lowPercentileField;
            }
            set
            {
                this.lowPercentileField = value;
            }
        }

        /// <remarks/>
        public int MiddlePercentile
        {
            get
            {
                return this.middlePercentileField;
            }
            set
            {
                this.middlePercentileField = value;
            }
        }

        /// <remarks/>
        public int HighPercentile
        {
            get
            {
                return this.highPercentileField;
            }
            set
            {
                this.highPercentileField = value;
            }
        }

        /// <remarks/>
        public bool UseRealEarCoupler
        {
            get
            {
                return this.useRealEarCouplerField;
            }
            set
            {
                this.useRealEarCouplerField = value;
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
        public int FreeFieldAngle
        {
            get
            {
                return this.freeFieldAngleField;
            }
            set
            {
                this.freeFieldAngleField = value;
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
        public ReferenceMicrophonePosition ReferenceMicrophonePosition
        {
            get
            {
                return this.referenceMicrophonePositionField;
            }
            set
            {
                this.referenceMicrophonePositionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReferenceMicrophonePositionSpecified
        {
            get
            {
                return this.referenceMicrophonePositionFieldSpecified;
            }
            set
            {
                this.referenceMicrophonePositionFieldSpecified = value;
            }
        }

        /// <remarks/>
        public UnaidedOrigin UnaidedOrigin
        {
            get
            {
                return this.unaidedOriginField;
            }
            set
            {
                this.unaidedOriginField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnaidedOriginSpecified
        {
            get
            {
                return this.unaidedOriginFieldSpecified;
            }
            set
            {
                this.unaidedOriginFieldSpecified = value;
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
    public class MeasurementPointIO
    {

        private int frequencyField;

        private decimal inputField;

        private decimal outputField;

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
        public decimal Input
        {
            get
            {
                return this.inputField;
            }
            set
            {
                this.inputField = value;
            }
        }

        /// <remarks/>
        public decimal Output
        {
            get
            {
                return this.outputField;
            }
            set
            {
                this.outputField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class OcclusionEffects
    {

        private MeasurementConditions measurementConditionsField;

        private MeasurementPointIO[] openField;

        private MeasurementPointIO[] occludedField;

        /// <remarks/>
        public MeasurementConditions MeasurementConditions
        {
            get
            {
                return this.measurementConditionsField;
            }
            set
            {
                this.measurementConditionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Open")]
        public MeasurementPointIO[] Open
        {
            get
            {
                return this.openField;
            }
            set
            {
                this.openField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Occluded")]
        public MeasurementPointIO[] Occluded
        {
            get
            {
                return this.occludedField;
            }
            set
            {
                this.occludedField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class TargetPoint
    {

        private int frequencyField;

        private decimal stimulusField;

        private decimal responseField;

        private decimal aidedGainField;

        private bool aidedGainFieldSpecified;

        private decimal insertionGainField;

        private bool insertionGainFieldSpecified;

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
        public decimal Stimulus
        {
            get
            {
                return this.stimulusField;
            }
            set
            {
                this.stimulusField = value;
            }
        }

        /// <remarks/>
        public decimal Response
        {
            get
            {
                return this.responseField;
            }
            set
            {
                this.responseField = value;
            }
        }

        /// <remarks/>
        public decimal AidedGain
        {
            get
            {
                return this.aidedGainField;
            }
            set
            {
                this.aidedGainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AidedGainSpecified
        {
            get
            {
                return this.aidedGainFieldSpecified;
            }
            set
            {
                this.aidedGainFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal InsertionGain
        {
            get
            {
                return this.insertionGainField;
            }
            set
            {
                this.insertionGainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsertionGainSpecified
        {
            get
            {
                return this.insertionGainFieldSpecified;
            }
            set
            {
                this.insertionGainFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class TargetConditions
    {

        private int manufacturerCodeField;

        private int deviceTypeCodeField;

        private FittingRule fittingRuleField;

        private HearingInstrumentType hearingInstrumentTypeField;

        private bool hearingInstrumentTypeFieldSpecified;

        private decimal ventCanalDiameterField;

        private bool ventCanalDiameterFieldSpecified;

        private decimal ventCanalLengthField;

        private bool ventCanalLengthFieldSpecified;

        private decimal reserveGainField;

        private bool reserveGainFieldSpecified;

        private CouplerType couplerTypeField;

        private bool couplerTypeFieldSpecified;

        private decimal signalLevelField;

        private bool signalLevelFieldSpecified;

        private string ruleNameField;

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
        public FittingRule FittingRule
        {
            get
            {
                return this.fittingRuleField;
            }
            set
            {
                this.fittingRuleField = value;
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
        public decimal VentCanalDiameter
        {
            get
            {
                return this.ventCanalDiameterField;
            }
            set
            {
                this.ventCanalDiameterField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VentCanalDiameterSpecified
        {
            get
            {
                return this.ventCanalDiameterFieldSpecified;
            }
            set
            {
                this.ventCanalDiameterFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal VentCanalLength
        {
            get
            {
                return this.ventCanalLengthField;
            }
            set
            {
                this.ventCanalLengthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VentCanalLengthSpecified
        {
            get
            {
                return this.ventCanalLengthFieldSpecified;
            }
            set
            {
                this.ventCanalLengthFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal ReserveGain
        {
            get
            {
                return this.reserveGainField;
            }
            set
            {
                this.reserveGainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReserveGainSpecified
        {
            get
            {
                return this.reserveGainFieldSpecified;
            }
            set
            {
                this.reserveGainFieldSpecified = value;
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
        public string RuleName
        {
            get
            {
                return this.ruleNameField;
            }
            set
            {
                this.ruleNameField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class TargetCurve
    {

        private TargetConditions targetConditionsField;

        private TargetPoint[] targetField;

        /// <remarks/>
        public TargetConditions TargetConditions
        {
            get
            {
                return this.targetConditionsField;
            }
            set
            {
                this.targetConditionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Target")]
        public TargetPoint[] Target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class MeasurementPointInsertionGain
    {

        private int frequencyField;

        private decimal inputField;

        private decimal outputField;

        private decimal lowPercentileField;

        private bool lowPercentileFieldSpecified;

        private decimal middlePercentileField;

        private bool middlePercentileFieldSpecified;

        private decimal highPercentileField;

        private bool highPercentileFieldSpecified;

        private decimal insertionGainField;

        private bool insertionGainFieldSpecified;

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
        public decimal Input
        {
            get
            {
                return this.inputField;
            }
            set
            {
                this.inputField = value;
            }
        }

        /// <remarks/>
        public decimal Output
        {
            get
            {
                return this.outputField;
            }
            set
            {
                this.outputField = value;
            }
        }

        /// <remarks/>
        public decimal LowPercentile
        {
            get
            {
                return this.lowPercentileField;
            }
            set
            {
                this.lowPercentileField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LowPercentileSpecified
        {
            get
            {
                return this.lowPercentileFieldSpecified;
            }
            set
            {
                this.lowPercentileFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal MiddlePercentile
        {
            get
            {
                return this.middlePercentileField;
            }
            set
            {
                this.middlePercentileField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MiddlePercentileSpecified
        {
            get
            {
                return this.middlePercentileFieldSpecified;
            }
            set
            {
                this.middlePercentileFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal HighPercentile
        {
            get
            {
                return this.highPercentileField;
            }
            set
            {
                this.highPercentileField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HighPercentileSpecified
        {
            get
            {
                return this.highPercentileFieldSpecified;
            }
            set
            {
                this.highPercentileFieldSpecified = value;
            }
        }

        /// <remarks/>
        public decimal InsertionGain
        {
            get
            {
                return this.insertionGainField;
            }
            set
            {
                this.insertionGainField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InsertionGainSpecified
        {
            get
            {
                return this.insertionGainFieldSpecified;
            }
            set
            {
                this.insertionGainFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class FrequencyMeasurementAided
    {

        private MeasurementConditions measurementConditionsField;

        private MeasurementPointInsertionGain[] pointsField;

        private TargetCurve targetsField;

        /// <remarks/>
        public MeasurementConditions MeasurementConditions
        {
            get
            {
                return this.measurementConditionsField;
            }
            set
            {
                this.measurementConditionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointInsertionGain[] Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }

        /// <remarks/>
        public TargetCurve Targets
        {
            get
            {
                return this.targetsField;
            }
            set
            {
                this.targetsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class RealEarCouplerDifferenceApplied
    {

        private RECDMeasurementConditions rECDMeasurementConditionsField;

        private MeasurementPointGain[] pointsField;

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
        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointGain[] Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class MeasurementPointGain
    {

        private int frequencyField;

        private decimal gainField;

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
        public decimal Gain
        {
            get
            {
                return this.gainField;
            }
            set
            {
                this.gainField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class UnaidedMeasurementApplied
    {

        private MeasurementConditions measurementConditionsField;

        private MeasurementPointGain[] pointsField;

        /// <remarks/>
        public MeasurementConditions MeasurementConditions
        {
            get
            {
                return this.measurementConditionsField;
            }
            set
            {
                this.measurementConditionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointGain[] Points
        {
            get
            {
                return this.pointsField;
            }
            set
            {
                this.pointsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.himsa.com/Measurement/RealEar/502")]
    public class AidedMeasurement
    {

        private UnaidedMeasurementApplied appliedUnaidedField;

        private RealEarCouplerDifferenceApplied appliedRECDField;

        private FrequencyMeasurementAided[] aidedField;

        /// <remarks/>
        public UnaidedMeasurementApplied AppliedUnaided
        {
            get
            {
                return this.appliedUnaidedField;
            }
            set
            {
                this.appliedUnaidedField = value;
            }
        }

        /// <remarks/>
        public RealEarCouplerDifferenceApplied AppliedRECD
        {
            get
            {
                return this.appliedRECDField;
            }
            set
            {
                this.appliedRECDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Aided")]
        public FrequencyMeasurementAided[] Aided
        {
            get
            {
                return this.aidedField;
            }
            set
            {
                this.aidedField = value;
            }
        }
    }
}
