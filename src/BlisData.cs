    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlastDescription {
        
        private double volumeDesignField;
        
        private bool volumeDesignFieldSpecified;
        
        private BlastDescriptionVolumeDesignMethod volumeDesignMethodField;
        
        private bool volumeDesignMethodFieldSpecified;
        
        private double powderFactorDesignField;
        
        private bool powderFactorDesignFieldSpecified;
        
        private double energyFactorDesignField;
        
        private bool energyFactorDesignFieldSpecified;
        
        private bool isEBSField;
        
        private bool isEBSFieldSpecified;
        
        private double volumeActualField;
        
        private bool volumeActualFieldSpecified;
        
        private BlastDescriptionVolumeActualMethod volumeActualMethodField;
        
        private bool volumeActualMethodFieldSpecified;
        
        private double powderFactorActualField;
        
        private bool powderFactorActualFieldSpecified;
        
        private double energyFactorActualField;
        
        private bool energyFactorActualFieldSpecified;
        
        private int numRedrillsField;
        
        private bool numRedrillsFieldSpecified;
        
        private double redrillLengthField;
        
        private bool redrillLengthFieldSpecified;
        
        private int numBackfillsField;
        
        private bool numBackfillsFieldSpecified;
        
        private double backfillLengthField;
        
        private bool backfillLengthFieldSpecified;
        
        private int numDecksOutTolField;
        
        private bool numDecksOutTolFieldSpecified;
        
        private double deckLengthVarField;
        
        private bool deckLengthVarFieldSpecified;
        
        private double deckWeightVarField;
        
        private bool deckWeightVarFieldSpecified;
        
        private bool isSurveyedField;
        
        private bool isSurveyedFieldSpecified;
        
        private bool isLaidOutField;
        
        private bool isLaidOutFieldSpecified;
        
        private bool isDesignedField;
        
        private bool isDesignedFieldSpecified;
        
        private bool isLoadedField;
        
        private bool isLoadedFieldSpecified;
        
        private bool isPartiallyLoadedField;
        
        private bool isPartiallyLoadedFieldSpecified;
        
        private bool isDippedField;
        
        private bool isDippedFieldSpecified;
        
        private bool isBoretrakedField;
        
        private bool isBoretrakedFieldSpecified;
        
        private BlisCoordinates blastCentreField;
        
        private double overlapTimeWindowField;
        
        private bool overlapTimeWindowFieldSpecified;
        
        private double mICField;
        
        private bool mICFieldSpecified;
        
        private bool isReleasedForLoadingField;
        
        private bool isReleasedForLoadingFieldSpecified;
        
        private string ruleSetNameField;
        
        private string ruleSetGuidField;
        
        private string backfillProductNameField;
        
        private string altBackfillProductNameField;
        
        /// <remarks/>
        public double VolumeDesign {
            get {
                return this.volumeDesignField;
            }
            set {
                this.volumeDesignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolumeDesignSpecified {
            get {
                return this.volumeDesignFieldSpecified;
            }
            set {
                this.volumeDesignFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public BlastDescriptionVolumeDesignMethod VolumeDesignMethod {
            get {
                return this.volumeDesignMethodField;
            }
            set {
                this.volumeDesignMethodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolumeDesignMethodSpecified {
            get {
                return this.volumeDesignMethodFieldSpecified;
            }
            set {
                this.volumeDesignMethodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double PowderFactorDesign {
            get {
                return this.powderFactorDesignField;
            }
            set {
                this.powderFactorDesignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowderFactorDesignSpecified {
            get {
                return this.powderFactorDesignFieldSpecified;
            }
            set {
                this.powderFactorDesignFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double EnergyFactorDesign {
            get {
                return this.energyFactorDesignField;
            }
            set {
                this.energyFactorDesignField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnergyFactorDesignSpecified {
            get {
                return this.energyFactorDesignFieldSpecified;
            }
            set {
                this.energyFactorDesignFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsEBS {
            get {
                return this.isEBSField;
            }
            set {
                this.isEBSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEBSSpecified {
            get {
                return this.isEBSFieldSpecified;
            }
            set {
                this.isEBSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double VolumeActual {
            get {
                return this.volumeActualField;
            }
            set {
                this.volumeActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolumeActualSpecified {
            get {
                return this.volumeActualFieldSpecified;
            }
            set {
                this.volumeActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public BlastDescriptionVolumeActualMethod VolumeActualMethod {
            get {
                return this.volumeActualMethodField;
            }
            set {
                this.volumeActualMethodField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VolumeActualMethodSpecified {
            get {
                return this.volumeActualMethodFieldSpecified;
            }
            set {
                this.volumeActualMethodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double PowderFactorActual {
            get {
                return this.powderFactorActualField;
            }
            set {
                this.powderFactorActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowderFactorActualSpecified {
            get {
                return this.powderFactorActualFieldSpecified;
            }
            set {
                this.powderFactorActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double EnergyFactorActual {
            get {
                return this.energyFactorActualField;
            }
            set {
                this.energyFactorActualField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnergyFactorActualSpecified {
            get {
                return this.energyFactorActualFieldSpecified;
            }
            set {
                this.energyFactorActualFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumRedrills {
            get {
                return this.numRedrillsField;
            }
            set {
                this.numRedrillsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumRedrillsSpecified {
            get {
                return this.numRedrillsFieldSpecified;
            }
            set {
                this.numRedrillsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double RedrillLength {
            get {
                return this.redrillLengthField;
            }
            set {
                this.redrillLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RedrillLengthSpecified {
            get {
                return this.redrillLengthFieldSpecified;
            }
            set {
                this.redrillLengthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumBackfills {
            get {
                return this.numBackfillsField;
            }
            set {
                this.numBackfillsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumBackfillsSpecified {
            get {
                return this.numBackfillsFieldSpecified;
            }
            set {
                this.numBackfillsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double BackfillLength {
            get {
                return this.backfillLengthField;
            }
            set {
                this.backfillLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackfillLengthSpecified {
            get {
                return this.backfillLengthFieldSpecified;
            }
            set {
                this.backfillLengthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int NumDecksOutTol {
            get {
                return this.numDecksOutTolField;
            }
            set {
                this.numDecksOutTolField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumDecksOutTolSpecified {
            get {
                return this.numDecksOutTolFieldSpecified;
            }
            set {
                this.numDecksOutTolFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double DeckLengthVar {
            get {
                return this.deckLengthVarField;
            }
            set {
                this.deckLengthVarField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeckLengthVarSpecified {
            get {
                return this.deckLengthVarFieldSpecified;
            }
            set {
                this.deckLengthVarFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double DeckWeightVar {
            get {
                return this.deckWeightVarField;
            }
            set {
                this.deckWeightVarField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeckWeightVarSpecified {
            get {
                return this.deckWeightVarFieldSpecified;
            }
            set {
                this.deckWeightVarFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsSurveyed {
            get {
                return this.isSurveyedField;
            }
            set {
                this.isSurveyedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsSurveyedSpecified {
            get {
                return this.isSurveyedFieldSpecified;
            }
            set {
                this.isSurveyedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsLaidOut {
            get {
                return this.isLaidOutField;
            }
            set {
                this.isLaidOutField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLaidOutSpecified {
            get {
                return this.isLaidOutFieldSpecified;
            }
            set {
                this.isLaidOutFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsDesigned {
            get {
                return this.isDesignedField;
            }
            set {
                this.isDesignedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDesignedSpecified {
            get {
                return this.isDesignedFieldSpecified;
            }
            set {
                this.isDesignedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsLoaded {
            get {
                return this.isLoadedField;
            }
            set {
                this.isLoadedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsLoadedSpecified {
            get {
                return this.isLoadedFieldSpecified;
            }
            set {
                this.isLoadedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsPartiallyLoaded {
            get {
                return this.isPartiallyLoadedField;
            }
            set {
                this.isPartiallyLoadedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPartiallyLoadedSpecified {
            get {
                return this.isPartiallyLoadedFieldSpecified;
            }
            set {
                this.isPartiallyLoadedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsDipped {
            get {
                return this.isDippedField;
            }
            set {
                this.isDippedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDippedSpecified {
            get {
                return this.isDippedFieldSpecified;
            }
            set {
                this.isDippedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsBoretraked {
            get {
                return this.isBoretrakedField;
            }
            set {
                this.isBoretrakedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsBoretrakedSpecified {
            get {
                return this.isBoretrakedFieldSpecified;
            }
            set {
                this.isBoretrakedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public BlisCoordinates BlastCentre {
            get {
                return this.blastCentreField;
            }
            set {
                this.blastCentreField = value;
            }
        }
        
        /// <remarks/>
        public double OverlapTimeWindow {
            get {
                return this.overlapTimeWindowField;
            }
            set {
                this.overlapTimeWindowField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OverlapTimeWindowSpecified {
            get {
                return this.overlapTimeWindowFieldSpecified;
            }
            set {
                this.overlapTimeWindowFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public double MIC {
            get {
                return this.mICField;
            }
            set {
                this.mICField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MICSpecified {
            get {
                return this.mICFieldSpecified;
            }
            set {
                this.mICFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool IsReleasedForLoading {
            get {
                return this.isReleasedForLoadingField;
            }
            set {
                this.isReleasedForLoadingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsReleasedForLoadingSpecified {
            get {
                return this.isReleasedForLoadingFieldSpecified;
            }
            set {
                this.isReleasedForLoadingFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string RuleSetName {
            get {
                return this.ruleSetNameField;
            }
            set {
                this.ruleSetNameField = value;
            }
        }
        
        /// <remarks/>
        public string RuleSetGuid {
            get {
                return this.ruleSetGuidField;
            }
            set {
                this.ruleSetGuidField = value;
            }
        }
        
        /// <remarks/>
        public string BackfillProductName {
            get {
                return this.backfillProductNameField;
            }
            set {
                this.backfillProductNameField = value;
            }
        }
        
        /// <remarks/>
        public string AltBackfillProductName {
            get {
                return this.altBackfillProductNameField;
            }
            set {
                this.altBackfillProductNameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataBlastDomains {
        
        private BlisBlastDomainType[] blastDomainField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BlastDomain")]
        public BlisBlastDomainType[] BlastDomain {
            get {
                return this.blastDomainField;
            }
            set {
                this.blastDomainField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataHoles {
        
        private BlisHoleData[] holeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Hole")]
        public BlisHoleData[] Hole {
            get {
                return this.holeField;
            }
            set {
                this.holeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataHorizons {
        
        private BlisHorizonType[] horizonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Horizon")]
        public BlisHorizonType[] Horizon {
            get {
                return this.horizonField;
            }
            set {
                this.horizonField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataHoleTypes {
        
        private BlisHorizonType[] holeTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("HoleType")]
        public BlisHorizonType[] HoleType {
            get {
                return this.holeTypeField;
            }
            set {
                this.holeTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataMaterialTypes {
        
        private BlisHorizonType[] materialTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MaterialType")]
        public BlisHorizonType[] MaterialType {
            get {
                return this.materialTypeField;
            }
            set {
                this.materialTypeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataTieTypes {
        
        private BlisTieType[] tiesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Ties")]
        public BlisTieType[] Ties {
            get {
                return this.tiesField;
            }
            set {
                this.tiesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataTieTable {
        
        private BlisTieTableType[] tieField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Tie")]
        public BlisTieTableType[] Tie {
            get {
                return this.tieField;
            }
            set {
                this.tieField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataLeadins {
        
        private BlisLeadin[] leadinField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Leadin")]
        public BlisLeadin[] Leadin {
            get {
                return this.leadinField;
            }
            set {
                this.leadinField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataUsageDesign {
        
        private BlisResourceUsage[] resourceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Resource")]
        public BlisResourceUsage[] Resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataUsageActual {
        
        private BlisResourceUsage[] resourceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Resource")]
        public BlisResourceUsage[] Resource {
            get {
                return this.resourceField;
            }
            set {
                this.resourceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataFiringTimes {
        
        private BlisFiringTimes[] firingTimeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FiringTime")]
        public BlisFiringTimes[] FiringTime {
            get {
                return this.firingTimeField;
            }
            set {
                this.firingTimeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataToeLine {
        
        private BlisPolygon[] toeLineField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ToeLine")]
        public BlisPolygon[] ToeLine {
            get {
                return this.toeLineField;
            }
            set {
                this.toeLineField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataCrestLine {
        
        private BlisPolygon[] crestLineField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CrestLine")]
        public BlisPolygon[] CrestLine {
            get {
                return this.crestLineField;
            }
            set {
                this.crestLineField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataAnnotation {
        
        private BlisTextItem[] textField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Text")]
        public BlisTextItem[] Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataInactiveMiningZone {
        
        private BlisBlastDataInactiveMiningZoneZones[] zonesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Zones")]
        public BlisBlastDataInactiveMiningZoneZones[] Zones {
            get {
                return this.zonesField;
            }
            set {
                this.zonesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataInactiveMiningZoneZones {
        
        private BlisPolygon localCoordinatesField;
        
        private BlisGeoPolygon coordinatesField;
        
        /// <remarks/>
        public BlisPolygon LocalCoordinates {
            get {
                return this.localCoordinatesField;
            }
            set {
                this.localCoordinatesField = value;
            }
        }
        
        /// <remarks/>
        public BlisGeoPolygon Coordinates {
            get {
                return this.coordinatesField;
            }
            set {
                this.coordinatesField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisBlastDataTimingLines {
        
        private BlisEbsTimingLine[] timingLineField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TimingLine")]
        public BlisEbsTimingLine[] TimingLine {
            get {
                return this.timingLineField;
            }
            set {
                this.timingLineField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.com/namespaces/blis")]
    public partial class BlisSeedFile {
        
        private byte[] seedField;
        
        private BlisSeedFileSeedType seedTypeField;
        
        private bool seedTypeFieldSpecified;
        
        private bool isMetricField;
        
        private bool isMetricFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Seed {
            get {
                return this.seedField;
            }
            set {
                this.seedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public BlisSeedFileSeedType SeedType {
            get {
                return this.seedTypeField;
            }
            set {
                this.seedTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SeedTypeSpecified {
            get {
                return this.seedTypeFieldSpecified;
            }
            set {
                this.seedTypeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsMetric {
            get {
                return this.isMetricField;
            }
            set {
                this.isMetricField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsMetricSpecified {
            get {
                return this.isMetricFieldSpecified;
            }
            set {
                this.isMetricFieldSpecified = value;
            }
        }
    }
