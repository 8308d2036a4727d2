namespace HIMSA.RealEar.Format502 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/RealEar/502")]
    [System.Xml.Serialization.XmlRootAttribute("HIMSARemStandard", Namespace="http://www.himsa.com/Measurement/RealEar/502", IsNullable=false)]
    public partial class HIMSARemStandard {
        
        private HIMSARemStandardRealEarData realEarDataField;
        
        private byte[] privateREMField;
        
        private HIMSARemStandardSupplementaryData supplementaryDataField;
        
        private int versionField;
        
        private bool validatedByNOAHField;
        
        private bool validatedByNOAHFieldSpecified;
        
        private string convertedFromDataStandardField;
        
        public HIMSARemStandard() {
            this.versionField = 502;
            this.RealEarData = new HIMSARemStandardRealEarData();
        }
        
        /// <remarks/>
        public HIMSARemStandardRealEarData RealEarData {
            get {
                return this.realEarDataField;
            }
            set {
                this.realEarDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] PrivateREM {
            get {
                return this.privateREMField;
            }
            set {
                this.privateREMField = value;
            }
        }
        
        /// <remarks/>
        public HIMSARemStandardSupplementaryData SupplementaryData {
            get {
                return this.supplementaryDataField;
            }
            set {
                this.supplementaryDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ValidatedByNOAH {
            get {
                return this.validatedByNOAHField;
            }
            set {
                this.validatedByNOAHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValidatedByNOAHSpecified {
            get {
                return this.validatedByNOAHFieldSpecified;
            }
            set {
                this.validatedByNOAHFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ConvertedFromDataStandard {
            get {
                return this.convertedFromDataStandardField;
            }
            set {
                this.convertedFromDataStandardField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/RealEar/502")]
    public partial class HIMSARemStandardRealEarData {
        
        private UnaidedMeasurement unaidedField;
        
        private OccludedMeasurement occludedField;
        
        private AidedMeasurement aidedField;
        
        private OcclusionEffects[] occlusionMeasurementField;
        
        private RealEarCouplerDifference rECDField;
        
        /// <remarks/>
        public UnaidedMeasurement Unaided {
            get {
                return this.unaidedField;
            }
            set {
                this.unaidedField = value;
            }
        }
        
        /// <remarks/>
        public OccludedMeasurement Occluded {
            get {
                return this.occludedField;
            }
            set {
                this.occludedField = value;
            }
        }
        
        /// <remarks/>
        public AidedMeasurement Aided {
            get {
                return this.aidedField;
            }
            set {
                this.aidedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OcclusionMeasurement")]
        public OcclusionEffects[] OcclusionMeasurement {
            get {
                return this.occlusionMeasurementField;
            }
            set {
                this.occlusionMeasurementField = value;
            }
        }
        
        /// <remarks/>
        public RealEarCouplerDifference RECD {
            get {
                return this.rECDField;
            }
            set {
                this.rECDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/Measurement/RealEar/502")]
    public partial class UnaidedMeasurement {
        
        private MeasurementConditions measurementConditionsField;
        
        private MeasurementPointPercentile[] pointsField;
        
        /// <remarks/>
        public MeasurementConditions MeasurementConditions {
            get {
                return this.measurementConditionsField;
            }
            set {
                this.measurementConditionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Points")]
        public MeasurementPointPercentile[] Points {
            get {
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }
    }
}
