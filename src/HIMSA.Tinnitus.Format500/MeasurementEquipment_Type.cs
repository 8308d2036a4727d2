namespace HIMSA.Tinnitus.Format500 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class MeasurementEquipment_Type {
        
        private string audiometerMakeModelField;
        
        private string audiometerSerialNumberField;
        
        private System.DateTime audiometerLastCalibrationDateField;
        
        private bool audiometerLastCalibrationDateFieldSpecified;
        
        /// <remarks/>
        public string AudiometerMakeModel {
            get {
                return this.audiometerMakeModelField;
            }
            set {
                this.audiometerMakeModelField = value;
            }
        }
        
        /// <remarks/>
        public string AudiometerSerialNumber {
            get {
                return this.audiometerSerialNumberField;
            }
            set {
                this.audiometerSerialNumberField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime AudiometerLastCalibrationDate {
            get {
                return this.audiometerLastCalibrationDateField;
            }
            set {
                this.audiometerLastCalibrationDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AudiometerLastCalibrationDateSpecified {
            get {
                return this.audiometerLastCalibrationDateFieldSpecified;
            }
            set {
                this.audiometerLastCalibrationDateFieldSpecified = value;
            }
        }
    }
}
