namespace HIMSA.Tinnitus.Format500 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class MinimumMaskingLevel_Type {
        
        private MeasurementConditions_Type measurementConditionsField;
        
        private MeasurementIntensityPoint_Type measurementPointField;
        
        private TinnitusMatchSucess_Type matchingSuccessField;
        
        private bool matchingSuccessFieldSpecified;
        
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
        public MeasurementIntensityPoint_Type MeasurementPoint {
            get {
                return this.measurementPointField;
            }
            set {
                this.measurementPointField = value;
            }
        }
        
        /// <remarks/>
        public TinnitusMatchSucess_Type MatchingSuccess {
            get {
                return this.matchingSuccessField;
            }
            set {
                this.matchingSuccessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MatchingSuccessSpecified {
            get {
                return this.matchingSuccessFieldSpecified;
            }
            set {
                this.matchingSuccessFieldSpecified = value;
            }
        }
    }
}
