    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.com/namespaces/blis")]
    public class BlisHoleData {
        
        private int indexField;
        
        private string guidField;
        
        private string holeIdField;
        
        private int domainField;
        
        private int materialTypeField;
        
        private double designLengthField;
        
        private double firstDipField;
        
        private bool firstDipFieldSpecified;
        
        private double actualLengthField;
        
        private bool actualLengthFieldSpecified;
        
        private double diameterField;
        
        private BlisHoleDataWaterState waterStateField;
        
        private double amountOfWaterField;
        
        private bool amountOfWaterFieldSpecified;
        
        private double rechargeRateField;
        
        private bool rechargeRateFieldSpecified;
        
        private double wetSidesField;
        
        private bool wetSidesFieldSpecified;
        
        private double temperatureField;
        
        private bool temperatureFieldSpecified;
        
        private BlisCoordinates designCoordinatesField;
        
        private BlisGeoCoordinate geoCoordinatesField;
        
        private BlisCoordinates actualCoordinatesField;
        
        private double designAngleField;
        
        private double designBearingField;
        
        private double actualAngleField;
        
        private bool actualAngleFieldSpecified;
        
        private double actualBearingField;
        
        private bool actualBearingFieldSpecified;
        
        private double benchHeightField;
        
        private double subdrillField;
        
        private double gradeRLField;
        
        private double firingTimeField;
        
        private bool firingTimeFieldSpecified;
        
        private string commentField;
        
        private bool isDummyField;
        
        private double stemmingField;
        
        private bool stemmingFieldSpecified;
        
        private double backfillField;
        
        private bool backfillFieldSpecified;
        
        private double powderFactorField;
        
        private bool powderFactorFieldSpecified;
        
        private BlisLoadingData designLoadingField;
        
        private BlisActualLoadingData actualLoadingField;
        
        private BlisInitSysLoadingData initSysLoadingField;
        
        private BlisProfile designProfileField;
        
        private BlisProfile actualProfileField;
        
        private bool isLoadedField;
        
        private bool isPartiallyLoadedField;
        
        private bool isBoreTrakedField;
        
        private string sequenceField;
        
        private double coalBackfillField;
        
        private bool coalBackfillFieldSpecified;
        
        private bool hasLoadingField;
        
        private bool hasLoadingFieldSpecified;
        
        private bool hasActualField;
        
        private bool hasActualFieldSpecified;
        
        private bool releasedForLoadingField;
        
        private bool releasedForLoadingFieldSpecified;
        
        private int eBSFlagsField;
        
        private bool eBSFlagsFieldSpecified;
        
        private string ruleNameField;
        
        private string backfillProductNameField;
        
        private string altBackfillProductNameField;
        
        private double actualBackfillField;
        
        private bool actualBackfillFieldSpecified;
        
        private double actualCoalBackfillField;
        
        private bool actualCoalBackfillFieldSpecified;
        
        private BlisInterceptsData interceptsField;
        
        private double profileLowerLimitField;
        
        private bool profileLowerLimitFieldSpecified;
        
        private double profileUpperLimitField;
        
        private bool profileUpperLimitFieldSpecified;
        
        private double loadingLengthField;
        
        private bool loadingLengthFieldSpecified;
        
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        public string Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        public string HoleId {
            get {
                return this.holeIdField;
            }
            set {
                this.holeIdField = value;
            }
        }
        
        public int Domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
        
        public int MaterialType {
            get {
                return this.materialTypeField;
            }
            set {
                this.materialTypeField = value;
            }
        }
        
        public double DesignLength {
            get {
                return this.designLengthField;
            }
            set {
                this.designLengthField = value;
            }
        }
        
        public double FirstDip {
            get {
                return this.firstDipField;
            }
            set {
                this.firstDipField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FirstDipSpecified {
            get {
                return this.firstDipFieldSpecified;
            }
            set {
                this.firstDipFieldSpecified = value;
            }
        }
        
        public double ActualLength {
            get {
                return this.actualLengthField;
            }
            set {
                this.actualLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualLengthSpecified {
            get {
                return this.actualLengthFieldSpecified;
            }
            set {
                this.actualLengthFieldSpecified = value;
            }
        }
        
        public double Diameter {
            get {
                return this.diameterField;
            }
            set {
                this.diameterField = value;
            }
        }
        
        public BlisHoleDataWaterState WaterState {
            get {
                return this.waterStateField;
            }
            set {
                this.waterStateField = value;
            }
        }
        
        public double AmountOfWater {
            get {
                return this.amountOfWaterField;
            }
            set {
                this.amountOfWaterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountOfWaterSpecified {
            get {
                return this.amountOfWaterFieldSpecified;
            }
            set {
                this.amountOfWaterFieldSpecified = value;
            }
        }
        
        public double RechargeRate {
            get {
                return this.rechargeRateField;
            }
            set {
                this.rechargeRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RechargeRateSpecified {
            get {
                return this.rechargeRateFieldSpecified;
            }
            set {
                this.rechargeRateFieldSpecified = value;
            }
        }
        
        public double WetSides {
            get {
                return this.wetSidesField;
            }
            set {
                this.wetSidesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WetSidesSpecified {
            get {
                return this.wetSidesFieldSpecified;
            }
            set {
                this.wetSidesFieldSpecified = value;
            }
        }
        
        public double Temperature {
            get {
                return this.temperatureField;
            }
            set {
                this.temperatureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TemperatureSpecified {
            get {
                return this.temperatureFieldSpecified;
            }
            set {
                this.temperatureFieldSpecified = value;
            }
        }
        
        public BlisCoordinates DesignCoordinates {
            get {
                return this.designCoordinatesField;
            }
            set {
                this.designCoordinatesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public BlisGeoCoordinate GeoCoordinates {
            get {
                return this.geoCoordinatesField;
            }
            set {
                this.geoCoordinatesField = value;
            }
        }
        
        public BlisCoordinates ActualCoordinates {
            get {
                return this.actualCoordinatesField;
            }
            set {
                this.actualCoordinatesField = value;
            }
        }
        
        public double DesignAngle {
            get {
                return this.designAngleField;
            }
            set {
                this.designAngleField = value;
            }
        }
        
        public double DesignBearing {
            get {
                return this.designBearingField;
            }
            set {
                this.designBearingField = value;
            }
        }
        
        public double ActualAngle {
            get {
                return this.actualAngleField;
            }
            set {
                this.actualAngleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualAngleSpecified {
            get {
                return this.actualAngleFieldSpecified;
            }
            set {
                this.actualAngleFieldSpecified = value;
            }
        }
        
        public double ActualBearing {
            get {
                return this.actualBearingField;
            }
            set {
                this.actualBearingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualBearingSpecified {
            get {
                return this.actualBearingFieldSpecified;
            }
            set {
                this.actualBearingFieldSpecified = value;
            }
        }
        
        public double BenchHeight {
            get {
                return this.benchHeightField;
            }
            set {
                this.benchHeightField = value;
            }
        }
        
        public double Subdrill {
            get {
                return this.subdrillField;
            }
            set {
                this.subdrillField = value;
            }
        }
        
        public double GradeRL {
            get {
                return this.gradeRLField;
            }
            set {
                this.gradeRLField = value;
            }
        }
        
        public double FiringTime {
            get {
                return this.firingTimeField;
            }
            set {
                this.firingTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FiringTimeSpecified {
            get {
                return this.firingTimeFieldSpecified;
            }
            set {
                this.firingTimeFieldSpecified = value;
            }
        }
        
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        public bool IsDummy {
            get {
                return this.isDummyField;
            }
            set {
                this.isDummyField = value;
            }
        }
        
        public double Stemming {
            get {
                return this.stemmingField;
            }
            set {
                this.stemmingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StemmingSpecified {
            get {
                return this.stemmingFieldSpecified;
            }
            set {
                this.stemmingFieldSpecified = value;
            }
        }
        
        public double Backfill {
            get {
                return this.backfillField;
            }
            set {
                this.backfillField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BackfillSpecified {
            get {
                return this.backfillFieldSpecified;
            }
            set {
                this.backfillFieldSpecified = value;
            }
        }
        
        public double PowderFactor {
            get {
                return this.powderFactorField;
            }
            set {
                this.powderFactorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowderFactorSpecified {
            get {
                return this.powderFactorFieldSpecified;
            }
            set {
                this.powderFactorFieldSpecified = value;
            }
        }
        
        public BlisLoadingData DesignLoading {
            get {
                return this.designLoadingField;
            }
            set {
                this.designLoadingField = value;
            }
        }
        
        public BlisActualLoadingData ActualLoading {
            get {
                return this.actualLoadingField;
            }
            set {
                this.actualLoadingField = value;
            }
        }
        
        public BlisInitSysLoadingData InitSysLoading {
            get {
                return this.initSysLoadingField;
            }
            set {
                this.initSysLoadingField = value;
            }
        }
        
        public BlisProfile DesignProfile {
            get {
                return this.designProfileField;
            }
            set {
                this.designProfileField = value;
            }
        }
        
        public BlisProfile ActualProfile {
            get {
                return this.actualProfileField;
            }
            set {
                this.actualProfileField = value;
            }
        }
        
        public bool IsLoaded {
            get {
                return this.isLoadedField;
            }
            set {
                this.isLoadedField = value;
            }
        }
        
        public bool IsPartiallyLoaded {
            get {
                return this.isPartiallyLoadedField;
            }
            set {
                this.isPartiallyLoadedField = value;
            }
        }
        
        public bool IsBoreTraked {
            get {
                return this.isBoreTrakedField;
            }
            set {
                this.isBoreTrakedField = value;
            }
        }
        
        public string Sequence {
            get {
                return this.sequenceField;
            }
            set {
                this.sequenceField = value;
            }
        }
        
        public double CoalBackfill {
            get {
                return this.coalBackfillField;
            }
            set {
                this.coalBackfillField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoalBackfillSpecified {
            get {
                return this.coalBackfillFieldSpecified;
            }
            set {
                this.coalBackfillFieldSpecified = value;
            }
        }
        
        public bool HasLoading {
            get {
                return this.hasLoadingField;
            }
            set {
                this.hasLoadingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasLoadingSpecified {
            get {
                return this.hasLoadingFieldSpecified;
            }
            set {
                this.hasLoadingFieldSpecified = value;
            }
        }
        
        public bool HasActual {
            get {
                return this.hasActualField;
            }
            set {
                this.hasActualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasActualSpecified {
            get {
                return this.hasActualFieldSpecified;
            }
            set {
                this.hasActualFieldSpecified = value;
            }
        }
        
        public bool ReleasedForLoading {
            get {
                return this.releasedForLoadingField;
            }
            set {
                this.releasedForLoadingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReleasedForLoadingSpecified {
            get {
                return this.releasedForLoadingFieldSpecified;
            }
            set {
                this.releasedForLoadingFieldSpecified = value;
            }
        }
        
        public int EBSFlags {
            get {
                return this.eBSFlagsField;
            }
            set {
                this.eBSFlagsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EBSFlagsSpecified {
            get {
                return this.eBSFlagsFieldSpecified;
            }
            set {
                this.eBSFlagsFieldSpecified = value;
            }
        }
        
        public string RuleName {
            get {
                return this.ruleNameField;
            }
            set {
                this.ruleNameField = value;
            }
        }
        
        public string BackfillProductName {
            get {
                return this.backfillProductNameField;
            }
            set {
                this.backfillProductNameField = value;
            }
        }
        
        public string AltBackfillProductName {
            get {
                return this.altBackfillProductNameField;
            }
            set {
                this.altBackfillProductNameField = value;
            }
        }
        
        public double ActualBackfill {
            get {
                return this.actualBackfillField;
            }
            set {
                this.actualBackfillField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualBackfillSpecified {
            get {
                return this.actualBackfillFieldSpecified;
            }
            set {
                this.actualBackfillFieldSpecified = value;
            }
        }
        
        public double ActualCoalBackfill {
            get {
                return this.actualCoalBackfillField;
            }
            set {
                this.actualCoalBackfillField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActualCoalBackfillSpecified {
            get {
                return this.actualCoalBackfillFieldSpecified;
            }
            set {
                this.actualCoalBackfillFieldSpecified = value;
            }
        }
        
        public BlisInterceptsData Intercepts {
            get {
                return this.interceptsField;
            }
            set {
                this.interceptsField = value;
            }
        }
        
        public double ProfileLowerLimit {
            get {
                return this.profileLowerLimitField;
            }
            set {
                this.profileLowerLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProfileLowerLimitSpecified {
            get {
                return this.profileLowerLimitFieldSpecified;
            }
            set {
                this.profileLowerLimitFieldSpecified = value;
            }
        }
        
        public double ProfileUpperLimit {
            get {
                return this.profileUpperLimitField;
            }
            set {
                this.profileUpperLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProfileUpperLimitSpecified {
            get {
                return this.profileUpperLimitFieldSpecified;
            }
            set {
                this.profileUpperLimitFieldSpecified = value;
            }
        }
        
        public double LoadingLength {
            get {
                return this.loadingLengthField;
            }
            set {
                this.loadingLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LoadingLengthSpecified {
            get {
                return this.loadingLengthFieldSpecified;
            }
            set {
                this.loadingLengthFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.galmevo.com/namespaces/blis")]
    public class BlisBlastDomainType {
        
        private int indexField;
        
        private string nameField;
        
        private double burdenField;
        
        private double spacingField;
        
        private double subdrillField;
        
        private double angleField;
        
        private double diameterField;
        
        private double benchHeightField;
        
        private BlisBlastDomainTypePattern patternField;
        
        private double backfillTolField;
        
        private double redrillTolField;
        
        private double loadingTolField;
        
        private double stemmingMaxTolField;
        
        private bool stemmingMaxTolFieldSpecified;
        
        private double stemmingMinTolField;
        
        private bool stemmingMinTolFieldSpecified;
        
        private double burdenMaxTolField;
        
        private bool burdenMaxTolFieldSpecified;
        
        private double burdenMinTolField;
        
        private bool burdenMinTolFieldSpecified;
        
        private double powderFactorMaxTolField;
        
        private bool powderFactorMaxTolFieldSpecified;
        
        private double powderFactorMinTolField;
        
        private bool powderFactorMinTolFieldSpecified;
        
        private double subdrillMaxTolField;
        
        private bool subdrillMaxTolFieldSpecified;
        
        private double subdrillMinTolField;
        
        private bool subdrillMinTolFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Burden {
            get {
                return this.burdenField;
            }
            set {
                this.burdenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Spacing {
            get {
                return this.spacingField;
            }
            set {
                this.spacingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Subdrill {
            get {
                return this.subdrillField;
            }
            set {
                this.subdrillField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Diameter {
            get {
                return this.diameterField;
            }
            set {
                this.diameterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double BenchHeight {
            get {
                return this.benchHeightField;
            }
            set {
                this.benchHeightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlisBlastDomainTypePattern Pattern {
            get {
                return this.patternField;
            }
            set {
                this.patternField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double BackfillTol {
            get {
                return this.backfillTolField;
            }
            set {
                this.backfillTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double RedrillTol {
            get {
                return this.redrillTolField;
            }
            set {
                this.redrillTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LoadingTol {
            get {
                return this.loadingTolField;
            }
            set {
                this.loadingTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double StemmingMaxTol {
            get {
                return this.stemmingMaxTolField;
            }
            set {
                this.stemmingMaxTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StemmingMaxTolSpecified {
            get {
                return this.stemmingMaxTolFieldSpecified;
            }
            set {
                this.stemmingMaxTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double StemmingMinTol {
            get {
                return this.stemmingMinTolField;
            }
            set {
                this.stemmingMinTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StemmingMinTolSpecified {
            get {
                return this.stemmingMinTolFieldSpecified;
            }
            set {
                this.stemmingMinTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double BurdenMaxTol {
            get {
                return this.burdenMaxTolField;
            }
            set {
                this.burdenMaxTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BurdenMaxTolSpecified {
            get {
                return this.burdenMaxTolFieldSpecified;
            }
            set {
                this.burdenMaxTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double BurdenMinTol {
            get {
                return this.burdenMinTolField;
            }
            set {
                this.burdenMinTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BurdenMinTolSpecified {
            get {
                return this.burdenMinTolFieldSpecified;
            }
            set {
                this.burdenMinTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PowderFactorMaxTol {
            get {
                return this.powderFactorMaxTolField;
            }
            set {
                this.powderFactorMaxTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowderFactorMaxTolSpecified {
            get {
                return this.powderFactorMaxTolFieldSpecified;
            }
            set {
                this.powderFactorMaxTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PowderFactorMinTol {
            get {
                return this.powderFactorMinTolField;
            }
            set {
                this.powderFactorMinTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PowderFactorMinTolSpecified {
            get {
                return this.powderFactorMinTolFieldSpecified;
            }
            set {
                this.powderFactorMinTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SubdrillMaxTol {
            get {
                return this.subdrillMaxTolField;
            }
            set {
                this.subdrillMaxTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubdrillMaxTolSpecified {
            get {
                return this.subdrillMaxTolFieldSpecified;
            }
            set {
                this.subdrillMaxTolFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SubdrillMinTol {
            get {
                return this.subdrillMinTolField;
            }
            set {
                this.subdrillMinTolField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubdrillMinTolSpecified {
            get {
                return this.subdrillMinTolFieldSpecified;
            }
            set {
                this.subdrillMinTolFieldSpecified = value;
            }
        }
    }
