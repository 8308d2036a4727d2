namespace HIMSA.Tinnitus.Format500 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class ResidualInhibition_Type {
        
        private MeasurementConditions_Type measurementConditionsField;
        
        private MeasurementIntensityPoint_Type signalIntensityField;
        
        private decimal stimulusExposureTimeField;
        
        private bool stimulusExposureTimeFieldSpecified;
        
        private decimal inhibitionTimeField;
        
        private bool inhibitionTimeFieldSpecified;
        
        private decimal pulseDurationField;
        
        private bool pulseDurationFieldSpecified;
        
        private decimal gapDurationField;
        
        private bool gapDurationFieldSpecified;
        
        private string numberOfCyclesField;
        
        private TinnitusInhibitionSucess_Type inhibitionSuccessField;
        
        private bool inhibitionSuccessFieldSpecified;

        private TinnitusPerceptionLocation_Type perceptionLocationField;

        private bool perceptionLocationFieldSpecified;

        /// <remarks/>
        public MeasurementConditions_Type MeasurementConditions {
            get {
                return this.measurementConditionsField;
            }
            set {
                this.measurementConditionsField = value;
            }
        }
        
        /// <remarks/>
        public MeasurementIntensityPoint_Type SignalIntensity {
            get {
                return this.signalIntensityField;
            }
            set {
                this.signalIntensityField = value;
            }
        }
        
        /// <remarks/>
        public decimal StimulusExposureTime {
            get {
                return this.stimulusExposureTimeField;
            }
            set {
                this.stimulusExposureTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StimulusExposureTimeSpecified {
            get {
                return this.stimulusExposureTimeFieldSpecified;
            }
            set {
                this.stimulusExposureTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal InhibitionTime {
            get {
                return this.inhibitionTimeField;
            }
            set {
                this.inhibitionTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InhibitionTimeSpecified {
            get {
                return this.inhibitionTimeFieldSpecified;
            }
            set {
                this.inhibitionTimeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal PulseDuration {
            get {
                return this.pulseDurationField;
            }
            set {
                this.pulseDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PulseDurationSpecified {
            get {
                return this.pulseDurationFieldSpecified;
            }
            set {
                this.pulseDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal GapDuration {
            get {
                return this.gapDurationField;
            }
            set {
                this.gapDurationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GapDurationSpecified {
            get {
                return this.gapDurationFieldSpecified;
            }
            set {
                this.gapDurationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string NumberOfCycles {
            get {
                return this.numberOfCyclesField;
            }
            set {
                this.numberOfCyclesField = value;
            }
        }
        
        /// <remarks/>
        public TinnitusInhibitionSucess_Type InhibitionSuccess {
            get {
                return this.inhibitionSuccessField;
            }
            set {
                this.inhibitionSuccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InhibitionSuccessSpecified {
            get {
                return this.inhibitionSuccessFieldSpecified;
            }
            set {
                this.inhibitionSuccessFieldSpecified = value;
            }
        }

        /// <remarks/>
        public TinnitusPerceptionLocation_Type PerceptionLocation {
            get {
                return this.perceptionLocationField;
            }
            set {
                this.perceptionLocationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PerceptionLocationSpecified {
            get {
                return this.perceptionLocationFieldSpecified;
            }
            set {
                this.perceptionLocationFieldSpecified = value;
            }
        }

    }
}
