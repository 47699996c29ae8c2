/*
 * Declares a SOAP client for the CRM metadata service and the types its answers are deserialized
 * into. RetrieveMetadata returns a Metadata holding every entity, and RetrieveEntityMetadata
 * returns one entity. Each EntityMetadata carries its attributes and the relationships it takes
 * part in. FetchControl builds its menus and link dialogs from these, and FormSelectPicklistOption
 * reads the options of a PicklistAttributeMetadata.
 */
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FetchXmlWizard.MetadataService3
{
    /// <summary>
    /// Proxy of the CRM 3.0 metadata web service (metadataservice.asmx), document/literal; the
    /// caller sets Url and Credentials.
    /// </summary>
    [DebuggerStepThrough]
    [WebServiceBinding(Name = "MetadataServiceSoap", Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class MetadataService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Wrapped document/literal: the flags argument is sent inside a request element named
        /// after the operation.
        /// </summary>
        [SoapDocumentMethod("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveMetadata", RequestNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Metadata RetrieveMetadata(MetadataFlags flags)
        {
            // The first value Invoke returns is the deserialized Metadata.
            object[] results = Invoke("RetrieveMetadata", new object[] { flags });
            return (Metadata)results[0];
        }

        [SoapDocumentMethod("http://schemas.microsoft.com/crm/2006/WebServices/RetrieveEntityMetadata", RequestNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public EntityMetadata RetrieveEntityMetadata(string entityName, EntityFlags flags)
        {
            // Arguments go in the order entityName, flags, matching the method's parameters.
            object[] results = Invoke("RetrieveEntityMetadata", new object[] { entityName, flags });
            return (EntityMetadata)results[0];
        }
    }

    /// <summary>
    /// Only All is declared, and XmlSerializer sends it by name.
    /// </summary>
    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum MetadataFlags
    {
        All
    }

    /// <summary>
    /// Only EntityOnly is declared, so single-entity requests always ask for it.
    /// </summary>
    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum EntityFlags
    {
        EntityOnly
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class Metadata
    {
        /// <summary>
        /// FetchControl lists every entry under Select Entity and uses its Name as the new entity's
        /// name.
        /// </summary>
        public EntityMetadata[] Entities;
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class EntityMetadata
    {
        public string Name;
        public string DisplayName;
        public string PrimaryKey;
        public int ObjectTypeCode;
        /// <summary>
        /// FetchControl matches fetch column names against these Names, and offers those without
        /// AttributeOf as orders.
        /// </summary>
        public AttributeMetadata[] Attributes;
        /// <summary>Relationships in which this entity holds the lookup.</summary>
        public RelationshipMetadata[] ReferencesFrom;
        /// <summary>Relationships in which other entities look this entity up.</summary>
        public RelationshipMetadata[] ReferencesTo;
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    [XmlInclude(typeof(PicklistAttributeMetadata))]
    public partial class AttributeMetadata
    {
        public string Name;
        public string DisplayName;
        /// <summary>The attribute this one belongs to; null for an attribute of its own.</summary>
        public string AttributeOf;
        public AttributeType Type;
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class PicklistAttributeMetadata : AttributeMetadata
    {
        /// <summary>
        /// The XmlInclude on AttributeMetadata lets the serializer create this subclass when an
        /// answer marks an attribute with it via xsi:type. FormSelectPicklistOption shows each
        /// entry.
        /// </summary>
        public Option[] Options;
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class Option
    {
        /// <summary>
        /// Stored in the picklist dialog's value list in its string form, for example 3 as "3".
        /// </summary>
        public int OptionValue;
        public string Description;
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum AttributeType
    {
        Boolean,
        Customer,
        DateTime,
        Decimal,
        Float,
        Integer,
        Lookup,
        Money,
        Owner,
        Picklist,
        PrimaryKey,
        State,
        Status,
        String,
        UniqueIdentifier
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class RelationshipMetadata
    {
        /// <summary>
        /// The referencing entity holds the lookup attribute, and the referenced entity is the one
        /// it points to. FetchControl.SetLink and GetRelationship turn these four names into a
        /// link's from and to.
        /// </summary>
        public string ReferencingEntity;
        public string ReferencingAttribute;
        public string ReferencedEntity;
        public string ReferencedAttribute;
    }
}
