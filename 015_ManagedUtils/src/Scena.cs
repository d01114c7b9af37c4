namespace ManagedUtils {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class Scena {
        
        private string nameField;
        
        private string maxFrameStartField;
        
        private string modelPathField;
        
        private string __ImagePathField;
        
        private string gammaImagesEnabledField;
        
        private string gammaImagePathField;
        
        private string theVertical_ExagField;
        
        private string globalImageTopAlphaField;
        
        private string maxHighResImagesField;
        
        private string gPSRecsOutputPathField;
        
        private string zImageOutputPathField;
        
        private string photoOutputPathField;
        
        private string aVIOutputPathField;
        
        private string reportOutputPathField;
        
        private string gridOutputPathField;
        
        private string doGlobalImageResampleQField;
        
        private string globalImageXSizeField;
        
        private string globalImageYSizeField;
        
        private string nineBoxBorderCoefficientField;
        
        private string nineBoxBorder2CoefficientField;
        
        private string dynamicTileLevelCoefficientField;
        
        private string activationBoxCoefficientField;
        
        private string hasWMSField;
        
        private string vertical_ExagField;
        
        private string min_HeightField;
        
        private string min_Height_HighResolutionField;
        
        private string nav_SpeedField;
        
        private string hasGlobalImageField;
        
        private string globalImageNameField;
        
        private string hasGlobalHighResImageField;
        
        private string globalHighResImageNameField;
        
        private string xxGlobalHighResImageNameField;
        
        private string hasGlobalImageTopField;
        
        private string globalImageTopNameField;
        
        private string globalImageTopZField;
        
        private string globalImageTopIsVerticalField;
        
        private string imageIndexScaleFactorField;
        
        private string hideCoeffGlobalVectorField;
        
        private string xColorMapField;
        
        private string filmCodecDescriptionField;
        
        private string colorMapField;
        
        private string plotOutputPathField;
        
        private string dynamicProfileDataOutputPathField;
        
        private string vectorImportDataPathField;
        
        private string startupCrossFlagStatusField;
        
        private string deletePCNWMSCacheOnExitField;

        public Scena() {
        }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return this.nameField;
            }

            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MaxFrameStart {
            get {
                return this.maxFrameStartField;
            }
            set {
                this.maxFrameStartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ModelPath {
            get {
                return this.modelPathField;
            }
            set {
                this.modelPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string __ImagePath {
            get {
                return this.__ImagePathField;
            }
            set {
                this.__ImagePathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GammaImagesEnabled {
            get {
                return this.gammaImagesEnabledField;
            }
            set {
                this.gammaImagesEnabledField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GammaImagePath {
            get {
                return this.gammaImagePathField;
            }
            set {
                this.gammaImagePathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string theVertical_Exag {
            get {
                return this.theVertical_ExagField;
            }
            set {
                this.theVertical_ExagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageTopAlpha {
            get {
                return this.globalImageTopAlphaField;
            }
            set {
                this.globalImageTopAlphaField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MaxHighResImages {
            get {
                return this.maxHighResImagesField;
            }
            set {
                this.maxHighResImagesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GPSRecsOutputPath {
            get {
                return this.gPSRecsOutputPathField;
            }
            set {
                this.gPSRecsOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ZImageOutputPath {
            get {
                return this.zImageOutputPathField;
            }
            set {
                this.zImageOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PhotoOutputPath {
            get {
                return this.photoOutputPathField;
            }
            set {
                this.photoOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AVIOutputPath {
            get {
                return this.aVIOutputPathField;
            }
            set {
                this.aVIOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ReportOutputPath {
            get {
                return this.reportOutputPathField;
            }
            set {
                this.reportOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GridOutputPath {
            get {
                return this.gridOutputPathField;
            }
            set {
                this.gridOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DoGlobalImageResampleQ {
            get {
                return this.doGlobalImageResampleQField;
            }
            set {
                this.doGlobalImageResampleQField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageXSize {
            get {
                return this.globalImageXSizeField;
            }
            set {
                this.globalImageXSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageYSize {
            get {
                return this.globalImageYSizeField;
            }
            set {
                this.globalImageYSizeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NineBoxBorderCoefficient {
            get {
                return this.nineBoxBorderCoefficientField;
            }
            set {
                this.nineBoxBorderCoefficientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string NineBoxBorder2Coefficient {
            get {
                return this.nineBoxBorder2CoefficientField;
            }
            set {
                this.nineBoxBorder2CoefficientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DynamicTileLevelCoefficient {
            get {
                return this.dynamicTileLevelCoefficientField;
            }
            set {
                this.dynamicTileLevelCoefficientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ActivationBoxCoefficient {
            get {
                return this.activationBoxCoefficientField;
            }
            set {
                this.activationBoxCoefficientField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HasWMS {
            get {
                return this.hasWMSField;
            }
            set {
                this.hasWMSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Vertical_Exag {
            get {
                return this.vertical_ExagField;
            }
            set {
                this.vertical_ExagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Min_Height {
            get {
                return this.min_HeightField;
            }
            set {
                this.min_HeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Min_Height_HighResolution {
            get {
                return this.min_Height_HighResolutionField;
            }
            set {
                this.min_Height_HighResolutionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Nav_Speed {
            get {
                return this.nav_SpeedField;
            }
            set {
                this.nav_SpeedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HasGlobalImage {
            get {
                return this.hasGlobalImageField;
            }
            set {
                this.hasGlobalImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageName {
            get {
                return this.globalImageNameField;
            }
            set {
                this.globalImageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HasGlobalHighResImage {
            get {
                return this.hasGlobalHighResImageField;
            }
            set {
                this.hasGlobalHighResImageField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalHighResImageName {
            get {
                return this.globalHighResImageNameField;
            }
            set {
                this.globalHighResImageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xxGlobalHighResImageName {
            get {
                return this.xxGlobalHighResImageNameField;
            }
            set {
                this.xxGlobalHighResImageNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HasGlobalImageTop {
            get {
                return this.hasGlobalImageTopField;
            }
            set {
                this.hasGlobalImageTopField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageTopName {
            get {
                return this.globalImageTopNameField;
            }
            set {
                this.globalImageTopNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageTopZ {
            get {
                return this.globalImageTopZField;
            }
            set {
                this.globalImageTopZField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string GlobalImageTopIsVertical {
            get {
                return this.globalImageTopIsVerticalField;
            }
            set {
                this.globalImageTopIsVerticalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImageIndexScaleFactor {
            get {
                return this.imageIndexScaleFactorField;
            }
            set {
                this.imageIndexScaleFactorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HideCoeffGlobalVector {
            get {
                return this.hideCoeffGlobalVectorField;
            }
            set {
                this.hideCoeffGlobalVectorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string xColorMap {
            get {
                return this.xColorMapField;
            }
            set {
                this.xColorMapField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FilmCodecDescription {
            get {
                return this.filmCodecDescriptionField;
            }
            set {
                this.filmCodecDescriptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ColorMap {
            get {
                return this.colorMapField;
            }
            set {
                this.colorMapField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PlotOutputPath {
            get {
                return this.plotOutputPathField;
            }
            set {
                this.plotOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DynamicProfileDataOutputPath {
            get {
                return this.dynamicProfileDataOutputPathField;
            }
            set {
                this.dynamicProfileDataOutputPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VectorImportDataPath {
            get {
                return this.vectorImportDataPathField;
            }
            set {
                this.vectorImportDataPathField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string StartupCrossFlagStatus {
            get {
                return this.startupCrossFlagStatusField;
            }
            set {
                this.startupCrossFlagStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DeletePCNWMSCacheOnExit {
            get {
                return this.deletePCNWMSCacheOnExitField;
            }
            set {
                this.deletePCNWMSCacheOnExitField = value;
            }
        }
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    internal partial class NewDataSet {
        
        private Scena[] itemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Scena")]
        public Scena[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }
}
