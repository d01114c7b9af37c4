using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml;
using System.Web.Security;
using System.Security.Principal;

namespace WebRequests
{
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "DownloadQuota")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false, ElementName = "DownloadQuota")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.Serializable]
    public class DownloadQuota
    {

        private DownloadQuotaUser userField;

        private int versionField;

        private bool versionFieldSpecified;

        public DownloadQuota()
        {
        }
        public DownloadQuota(DownloadQuotaUser user, int version, bool versionSpecified)
        {
            this.userField = user;
            this.versionField = version;
            this.versionFieldSpecified = versionSpecified;
        }
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0, ElementName = "user")]
        public DownloadQuotaUser User
        {
            get
            {
                return this.userField;
            }
            set
            {
                if ((value == null))
                {
                    throw new System.ArgumentNullException("User");
                }
                if ((object.ReferenceEquals(this.userField, value) != true))
                {
                    this.userField = value;
                }
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "version")]
        public int Version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                if ((this.versionField.Equals(value) != true))
                {
                    this.versionField = value;
                    this.VersionSpecified = true;
                }
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VersionSpecified
        {
            get
            {
                return this.versionFieldSpecified;
            }
            set
            {
                if ((this.versionFieldSpecified.Equals(value) != true))
                {
                    this.versionFieldSpecified = value;
                }
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, TypeName = "DownloadQuotaUser")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4016")]
    [System.Serializable]
    public class DownloadQuotaUser
    {
        private string roleField;
        private long maxquotaField;
        private long availablequotaField;

        public DownloadQuotaUser()
        {
        }
        public DownloadQuotaUser(string role, long maxquota, long availablequota)
        {
            this.roleField = role;
            this.maxquotaField = maxquota;
            this.availablequotaField = availablequota;
        }
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "role")]
        public string Role
        {
            get
            {
                return this.roleField;
            }
            set
            {
                if ((string.Equals(this.roleField, value) != true))
                {
                    this.roleField = value;
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "maxquota")]
        public long Maxquota
        {
            get
            {
                return this.maxquotaField;
            }
            set
            {
                if ((this.maxquotaField.Equals(value) != true))
                {
                    this.maxquotaField = value;
                }
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute(AttributeName = "availablequota")]
        public long Availablequota
        {
            get
            {
                return this.availablequotaField;
            }
            set
            {
                if ((this.availablequotaField.Equals(value) != true))
                {
                    this.availablequotaField = value;
                }
            }
        }
    }
}
