namespace HIMSA.Tinnitus.Format500 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class MeasurementConditions_Type {
        
        private Signal_Type stimulusSignalTypeField;
        
        private SignalOutput_Type stimulusSignalOutputField;
        
        private Signal_Type maskingSignalTypeField;
        
        private SignalUnit_Type maskingUnitField;
        
        private bool maskingUnitFieldSpecified;
        
        private SignalOutput_Type maskingSignalOutputField;
        
        private bool maskingSignalOutputFieldSpecified;
        
        private Transducer_Type stimulusTransducerTypeField;
        
        private Transducer_Type maskingTransducerTypeField;
        
        private string stimulusTransducerDescriptionField;
        
        private string maskingTransducerDescriptionField;
        
        private decimal stimulusAmplitudeModulationField;
        
        private bool stimulusAmplitudeModulationFieldSpecified;
        
        private decimal maskingAmplitudeModulationField;
        
        private bool maskingAmplitudeModulationFieldSpecified;
        
        private decimal stimulusBandwidthModulationField;
        
        private bool stimulusBandwidthModulationFieldSpecified;
        
        private decimal maskingBandwidthModulationField;
        
        private bool maskingBandwidthModulationFieldSpecified;
        
        private decimal stimulusFrequencyModulationField;
        
        private bool stimulusFrequencyModulationFieldSpecified;
        
        private decimal maskingFrequencyModulationField;
        
        private bool maskingFrequencyModulationFieldSpecified;
        
        public MeasurementConditions_Type() {
            this.stimulusTransducerTypeField = Transducer_Type.NoTransducer;
            this.maskingTransducerTypeField = Transducer_Type.NoTransducer;
            this.stimulusTransducerDescriptionField = "";
            this.maskingTransducerDescriptionField = "";
        }
        
        /// <remarks/>
        public Signal_Type StimulusSignalType {
            get {
                return this.stimulusSignalTypeField;
            }
            set {
                this.stimulusSignalTypeField = value;
            }
        }
        
        /// <remarks/>
        public SignalOutput_Type StimulusSignalOutput {
            get {
                return this.stimulusSignalOutputField;
            }
            set {
                this.stimulusSignalOutputField = value;
            }
        }
        
        /// <remarks/>
        public Signal_Type MaskingSignalType {
            get {
                return this.maskingSignalTypeField;
            }
            set {
                this.maskingSignalTypeField = value;
            }
        }
        
        /// <remarks/>
        public SignalUnit_Type MaskingUnit {
            get {
                return this.maskingUnitField;
            }
            set {
                this.maskingUnitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingUnitSpecified {
            get {
                return this.maskingUnitFieldSpecified;
            }
            set {
                this.maskingUnitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public SignalOutput_Type MaskingSignalOutput {
            get {
                return this.maskingSignalOutputField;
            }
            set {
                this.maskingSignalOutputField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingSignalOutputSpecified {
            get {
                return this.maskingSignalOutputFieldSpecified;
            }
            set {
                this.maskingSignalOutputFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(Transducer_Type.NoTransducer)]
        public Transducer_Type StimulusTransducerType {
            get {
                return this.stimulusTransducerTypeField;
            }
            set {
                this.stimulusTransducerTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute(Transducer_Type.NoTransducer)]
        public Transducer_Type MaskingTransducerType {
            get {
                return this.maskingTransducerTypeField;
            }
            set {
                this.maskingTransducerTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute("")]
        public string StimulusTransducerDescription {
            get {
                return this.stimulusTransducerDescriptionField;
            }
            set {
                this.stimulusTransducerDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.ComponentModel.DefaultValueAttribute("")]
        public string MaskingTransducerDescription {
            get {
                return this.maskingTransducerDescriptionField;
            }
            set {
                this.maskingTransducerDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public decimal StimulusAmplitudeModulation {
            get {
                return this.stimulusAmplitudeModulationField;
            }
            set {
                this.stimulusAmplitudeModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StimulusAmplitudeModulationSpecified {
            get {
                return this.stimulusAmplitudeModulationFieldSpecified;
            }
            set {
                this.stimulusAmplitudeModulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal MaskingAmplitudeModulation {
            get {
                return this.maskingAmplitudeModulationField;
            }
            set {
                this.maskingAmplitudeModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingAmplitudeModulationSpecified {
            get {
                return this.maskingAmplitudeModulationFieldSpecified;
            }
            set {
                this.maskingAmplitudeModulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal StimulusBandwidthModulation {
            get {
                return this.stimulusBandwidthModulationField;
            }
            set {
                this.stimulusBandwidthModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StimulusBandwidthModulationSpecified {
            get {
                return this.stimulusBandwidthModulationFieldSpecified;
            }
            set {
                this.stimulusBandwidthModulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal MaskingBandwidthModulation {
            get {
                return this.maskingBandwidthModulationField;
            }
            set {
                this.maskingBandwidthModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingBandwidthModulationSpecified {
            get {
                return this.maskingBandwidthModulationFieldSpecified;
            }
            set {
                this.maskingBandwidthModulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal StimulusFrequencyModulation {
            get {
                return this.stimulusFrequencyModulationField;
            }
            set {
                this.stimulusFrequencyModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StimulusFrequencyModulationSpecified {
            get {
                return this.stimulusFrequencyModulationFieldSpecified;
            }
            set {
                this.stimulusFrequencyModulationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal MaskingFrequencyModulation {
            get {
                return this.maskingFrequencyModulationField;
            }
            set {
                this.maskingFrequencyModulationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaskingFrequencyModulationSpecified {
            get {
                return this.maskingFrequencyModulationFieldSpecified;
            }
            set {
                this.maskingFrequencyModulationFieldSpecified = value;
            }
        }
    }
}
