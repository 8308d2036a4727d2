namespace HIMSA.AmtasMeta.Format500
{
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.himsa.com/Measurement/AudiogramMetadata/500")]
    public partial class HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASS {
        
        private HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASSSymmetry symmetryField;
        
        private bool symmetryFieldSpecified;
        
        private AMCLASS_Type rightEarField;
        
        private AMCLASS_Type leftEarField;
        
        public HIMSAAudiogramMetadataStandardAudiogramClassificationsAMCLASSSymmetry Symmetry {
            get {
                return this.symmetryField;
            }
            set {
                this.symmetryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SymmetrySpecified {
            get {
                return this.symmetryFieldSpecified;
            }
            set {
                this.symmetryFieldSpecified = value;
            }
        }
        
        public AMCLASS_Type RightEar {
            get {
                return this.rightEarField;
            }
            set {
                this.rightEarField = value;
            }
        }
        
        public AMCLASS_Type LeftEar {
            get {
                return this.leftEarField;
            }
            set {
                this.leftEarField = value;
            }
        }
    }
}
