namespace HIMSA.Tinnitus.Format500 {
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.himsa.com/measurement/Tinnitus/500")]
    public partial class Signal_Type {
        
        private Signal_TypeSignal_Types signal_TypesField;
        
        private string otherSignalSpecificationField;
        
        /// <remarks/>
        public Signal_TypeSignal_Types Signal_Types {
            get {
                return this.signal_TypesField;
            }
            set {
                this.signal_TypesField = value;
            }
        }
        
        /// <remarks/>
        public string OtherSignalSpecification {
            get {
                return this.otherSignalSpecificationField;
            }
            set {
                this.otherSignalSpecificationField = value;
            }
        }
    }
}
