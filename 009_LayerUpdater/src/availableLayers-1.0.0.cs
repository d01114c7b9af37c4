/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
public enum gtype {
    
    /// <remarks/>
    points,
    
    /// <remarks/>
    polygon,
    
    /// <remarks/>
    area,
    
    /// <remarks/>
    polygon3d,
    
    /// <remarks/>
    POINT,
    
    /// <remarks/>
    LINESTRING,
    
    /// <remarks/>
    AREA,
    
    /// <remarks/>
    POL3D,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
public enum fileType {
    
    /// <remarks/>
    csv,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
public enum compressionType {
    
    /// <remarks/>
    none,
    
    /// <remarks/>
    zip,
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public partial class layers {
    
    private layersLayer[] layerField;
    
    private int versionField;
    
    private bool versionFieldSpecified;
    
    public layers() {
        this.versionField = 1;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("layer", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public layersLayer[] layer {
        get {
            return this.layerField;
        }
        set {
            this.layerField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int version {
        get {
            return this.versionField;
        }
        set {
            this.versionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool versionSpecified {
        get {
            return this.versionFieldSpecified;
        }
        set {
            this.versionFieldSpecified = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class layersLayer {
    
    private layersLayerFormat[] formatsField;
    
    private string uIDField;
    
    private string descriptionField;
    
    private System.DateTime lastModificationTimeField;
    
    private bool lastModificationTimeFieldSpecified;
    
    private gtype geometryTypeField;
    
    private bool keepDataField;
    
    public layersLayer() {
        this.keepDataField = false;
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("format", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public layersLayerFormat[] formats {
        get {
            return this.formatsField;
        }
        set {
            this.formatsField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string UID {
        get {
            return this.uIDField;
        }
        set {
            this.uIDField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string description {
        get {
            return this.descriptionField;
        }
        set {
            this.descriptionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.DateTime lastModificationTime {
        get {
            return this.lastModificationTimeField;
        }
        set {
            this.lastModificationTimeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool lastModificationTimeSpecified {
        get {
            return this.lastModificationTimeFieldSpecified;
        }
        set {
            this.lastModificationTimeFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public gtype geometryType {
        get {
            return this.geometryTypeField;
        }
        set {
            this.geometryTypeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool keepData {
        get {
            return this.keepDataField;
        }
        set {
            this.keepDataField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public partial class layersLayerFormat {
    
    private fileType typeField;
    
    private bool typeFieldSpecified;
    
    private compressionType compressionField;
    
    private string encodingField;
    
    private int sizeField;
    
    private bool sizeFieldSpecified;
    
    public layersLayerFormat() {
        this.typeField = fileType.csv;
        this.compressionField = compressionType.none;
        this.encodingField = "iso-8859-1";
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public fileType type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool typeSpecified {
        get {
            return this.typeFieldSpecified;
        }
        set {
            this.typeFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(compressionType.none)]
    public compressionType compression {
        get {
            return this.compressionField;
        }
        set {
            this.compressionField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string encoding {
        get {
            return this.encodingField;
        }
        set {
            this.encodingField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int size {
        get {
            return this.sizeField;
        }
        set {
            this.sizeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool sizeSpecified {
        get {
            return this.sizeFieldSpecified;
        }
        set {
            this.sizeFieldSpecified = value;
        }
    }
}
