namespace Galmevo.SPCommon.Vibration {
    using System.Xml.Serialization;
    
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class VIBTEMPLATE {
        
        private string cUSTOMERField;
        
        private string cUSTOMERIDField;
        
        private string sITEField;
        
        private string sITEIDField;
        
        private VIBTEMPLATEPOINT[] pOINTSOFINTERESTField;
        
        private string[] cALCBOUNDSField;
        
        private double mAXELEVATIONField;
        
        private double mINELEVATIONField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMER {
            get {
                return this.cUSTOMERField;
            }
            set {
                this.cUSTOMERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CUSTOMERID {
            get {
                return this.cUSTOMERIDField;
            }
            set {
                this.cUSTOMERIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SITE {
            get {
                return this.sITEField;
            }
            set {
                this.sITEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SITEID {
            get {
                return this.sITEIDField;
            }
            set {
                this.sITEIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("POINT", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public VIBTEMPLATEPOINT[] POINTSOFINTEREST {
            get {
                return this.pOINTSOFINTERESTField;
            }
            set {
                this.pOINTSOFINTERESTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("COORDS", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] CALCBOUNDS {
            get {
                return this.cALCBOUNDSField;
            }
            set {
                this.cALCBOUNDSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double MAXELEVATION {
            get {
                return this.mAXELEVATIONField;
            }
            set {
                this.mAXELEVATIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double MINELEVATION {
            get {
                return this.mINELEVATIONField;
            }
            set {
                this.mINELEVATIONField = value;
            }
        }
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class VIBTEMPLATEPOINT {
        
        private string cOORDSField;
        
        private string iDField;
        
        private string gUIDField;
        
        private string dESCRIPTIONField;
        
        private int vIB_SIMULATIONSField;
        
        private int aB_SIMULATIONSField;
        
        private int vIB_JSCREENINGField;
        
        private string vIB_SCATTERField;
        
        private string vIB_SCREENINGField;
        
        private string vIB_FLUCTUATIONSField;
        
        private string aB_SCATTERField;
        
        private double vIB_SCALE_AField;
        
        private double vIB_SCALE_BField;
        
        private double vIB_P_WAVEField;
        
        private double vIB_COVField;
        
        private double vIB_DESIGNSPField;
        
        private double vIB_DAMPARField;
        
        private double vIB_CSField;
        
        private double vIB_ESField;

        private double aB_COVField;
        
        private double aB_SCALE_AField;
        
        private double aB_SCALE_BField;
        
        private double aB_P_WAVEField;
        
        private double vIBLIMITField;
        
        private double aBLIMITField;
        
        private double vIBALERTField;
        
        private double aBALERTField;
        
        private string vIBALERTONField;
        
        private string aBALERTONField;

        private string sEEDFILENAMEField;
        
        private string aBSEEDFILENAMEField;
        
        private string sEEDTYPEField;
        
        private VIBTEMPLATEPOINTSEED sEEDField;

        private VIBTEMPLATEPOINTABSEED aBSEEDField;

        public VIBTEMPLATEPOINT() {
            this.vIB_JSCREENINGField = 0;
            this.vIB_DAMPARField = 0.2;
            this.vIB_CSField = 1.0985;
            this.vIB_ESField = 1;
            this.vIBLIMITField = 0;
            this.aBLIMITField = 0;
            this.vIBALERTField = 2.5;
            this.aBALERTField = 2.5;
            this.vIBALERTONField = "Y";
            this.aBALERTONField = "Y";
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string COORDS {
            get {
                return this.cOORDSField;
            }
            set {
                this.cOORDSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GUID {
            get {
                return this.gUIDField;
            }
            set {
                this.gUIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DESCRIPTION {
            get {
                return this.dESCRIPTIONField;
            }
            set {
                this.dESCRIPTIONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int VIB_SIMULATIONS {
            get {
                return this.vIB_SIMULATIONSField;
            }
            set {
                this.vIB_SIMULATIONSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int AB_SIMULATIONS {
            get {
                return this.aB_SIMULATIONSField;
            }
            set {
                this.aB_SIMULATIONSField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int VIB_JSCREENING {
            get {
                return this.vIB_JSCREENINGField;
            }
            set {
                this.vIB_JSCREENINGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VIB_SCATTER {
            get {
                return this.vIB_SCATTERField;
            }
            set {
                this.vIB_SCATTERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VIB_SCREENING {
            get {
                return this.vIB_SCREENINGField;
            }
            set {
                this.vIB_SCREENINGField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VIB_FLUCTUATIONS {
            get {
                return this.vIB_FLUCTUATIONSField;
            }
            set {
                this.vIB_FLUCTUATIONSField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AB_SCATTER {
            get {
                return this.aB_SCATTERField;
            }
            set {
                this.aB_SCATTERField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_SCALE_A {
            get {
                return this.vIB_SCALE_AField;
            }
            set {
                this.vIB_SCALE_AField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_SCALE_B {
            get {
                return this.vIB_SCALE_BField;
            }
            set {
                this.vIB_SCALE_BField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_P_WAVE {
            get {
                return this.vIB_P_WAVEField;
            }
            set {
                this.vIB_P_WAVEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_COV {
            get {
                return this.vIB_COVField;
            }
            set {
                this.vIB_COVField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_DESIGNSP {
            get {
                return this.vIB_DESIGNSPField;
            }
            set {
                this.vIB_DESIGNSPField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0.2)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_DAMPAR {
            get {
                return this.vIB_DAMPARField;
            }
            set {
                this.vIB_DAMPARField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(1.0985)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_CS {
            get {
                return this.vIB_CSField;
            }
            set {
                this.vIB_CSField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(1)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIB_ES {
            get {
                return this.vIB_ESField;
            }
            set {
                this.vIB_ESField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AB_COV {
            get {
                return this.aB_COVField;
            }
            set {
                this.aB_COVField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AB_SCALE_A {
            get {
                return this.aB_SCALE_AField;
            }
            set {
                this.aB_SCALE_AField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AB_SCALE_B {
            get {
                return this.aB_SCALE_BField;
            }
            set {
                this.aB_SCALE_BField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AB_P_WAVE {
            get {
                return this.aB_P_WAVEField;
            }
            set {
                this.aB_P_WAVEField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIBLIMIT {
            get {
                return this.vIBLIMITField;
            }
            set {
                this.vIBLIMITField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ABLIMIT {
            get {
                return this.aBLIMITField;
            }
            set {
                this.aBLIMITField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(2.5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double VIBALERT {
            get {
                return this.vIBALERTField;
            }
            set {
                this.vIBALERTField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(2.5)]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double ABALERT {
            get {
                return this.aBALERTField;
            }
            set {
                this.aBALERTField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("Y")]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VIBALERTON {
            get {
                return this.vIBALERTONField;
            }
            set {
                this.vIBALERTONField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute("Y")]
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ABALERTON {
            get {
                return this.aBALERTONField;
            }
            set {
                this.aBALERTONField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEEDFILENAME {
            get {
                return this.sEEDFILENAMEField;
            }
            set {
                this.sEEDFILENAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ABSEEDFILENAME {
            get {
                return this.aBSEEDFILENAMEField;
            }
            set {
                this.aBSEEDFILENAMEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SEEDTYPE {
            get {
                return this.sEEDTYPEField;
            }
            set {
                this.sEEDTYPEField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VIBTEMPLATEPOINTSEED SEED {
            get {
                return this.sEEDField;
            }
            set {
                this.sEEDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VIBTEMPLATEPOINTABSEED ABSEED {
            get {
                return this.aBSEEDField;
            }
            set {
                this.aBSEEDField = value;
            }
        }
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class VIBTEMPLATEPOINTSEED {
        
        private double tIMESTEPField;
        
        private bool tIMESTEPFieldSpecified;
        
        private string[] vALField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TIMESTEP {
            get {
                return this.tIMESTEPField;
            }
            set {
                this.tIMESTEPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TIMESTEPSpecified {
            get {
                return this.tIMESTEPFieldSpecified;
            }
            set {
                this.tIMESTEPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("VAL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] VAL {
            get {
                return this.vALField;
            }
            set {
                this.vALField = value;
            }
        }
    }
    
    [System.Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public class VIBTEMPLATEPOINTABSEED {
        
        private double tIMESTEPField;
        
        private bool tIMESTEPFieldSpecified;
        
        private double[] vALField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TIMESTEP {
            get {
                return this.tIMESTEPField;
            }
            set {
                this.tIMESTEPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TIMESTEPSpecified {
            get {
                return this.tIMESTEPFieldSpecified;
            }
            set {
                this.tIMESTEPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("VAL", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double[] VAL {
            get {
                return this.vALField;
            }
            set {
                this.vALField = value;
            }
        }
    }
}
