namespace Galmevo.CommonDesign.Classes {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class rootPatternBlasterLoggerHoleDetFlags {
        
        private rootPatternBlasterLoggerHoleDetFlagsMissing missingField;
        
        private bool extraField;
        
        private bool leakyField;
        
        private bool retraceField;

        public rootPatternBlasterLoggerHoleDetFlags() {
            this.missingField = rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing;
            this.extraField = false;
            this.leakyField = false;
            this.retraceField = false;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(rootPatternBlasterLoggerHoleDetFlagsMissing.NotMissing)]
        public rootPatternBlasterLoggerHoleDetFlagsMissing Missing {
            get {
                return this.missingField;
            }
            set {
                this.missingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Extra {
            get {
                return this.extraField;
            }
            set {
                this.extraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Leaky {
            get {
                return this.leakyField;
            }
            set {
                this.leakyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool Retrace {
            get {
                return this.retraceField;
            }
            set {
                this.retraceField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class rootPatternBlasterLoggerHoleDetPosition {
        
        private decimal latField;
        
        private decimal longField;
        
        private int hmslField;

        public rootPatternBlasterLoggerHoleDetPosition() {
            this.hmslField = 0;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Lat {
            get {
                return this.latField;
            }
            set {
                this.latField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal Long {
            get {
                return this.longField;
            }
            set {
                this.longField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int Hmsl {
            get {
                return this.hmslField;
            }
            set {
                this.hmslField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class rootFingerprint {
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
}
