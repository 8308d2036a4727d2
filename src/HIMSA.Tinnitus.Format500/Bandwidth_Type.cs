namespace HIMSA.Tinnitus.Format500 {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class Bandwidth_Type {
        
        private decimal upperLimitField;
        
        private bool upperLimitFieldSpecified;
        
        private decimal upperSlopeField;
        
        private decimal plateauSlopeField;
        
        private bool plateauSlopeFieldSpecified;
        
        private decimal lowerLimitField;
        
        private bool lowerLimitFieldSpecified;
        
        private decimal lowerSlopeField;
        
        /// <remarks/>
        public decimal UpperLimit {
            get {
                return this.upperLimitField;
            }
            set {
                this.upperLimitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UpperLimitSpecified {
            get {
                return this.upperLimitFieldSpecified;
            }
            set {
                this.upperLimitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal UpperSlope {
            get {
                return this.upperSlopeField;
            }
            set {
                this.upperSlopeField = value;
            }
        }
        
        /// <remarks/>
        public decimal PlateauSlope {
            get {
                return this.plateauSlopeField;
            }
            set {
                this.plateauSlopeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlateauSlopeSpecified {
            get {
                return this.plateauSlopeFieldSpecified;
            }
            set {
                this.plateauSlopeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal LowerLimit {
            get {
                return this.lowerLimitField;
            }
            set {
                this.lowerLimitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LowerLimitSpecified {
            get {
                return this.lowerLimitFieldSpecified;
            }
            set {
                this.lowerLimitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public decimal LowerSlope {
            get {
                return this.lowerSlopeField;
            }
            set {
                this.lowerSlopeField = value;
            }
        }
    }
}
