/*
 * A CRM web service client that adds record retrieval through FetchXML. Retrieve looks up the
 * entity's primary key name from cached metadata, fills a FetchXML template with the entity name,
 * columns, key name and id, runs it through Fetch and returns the first parsed record.
 * RetrieveMultiple runs FetchXML supplied by the caller and parses every returned record. The
 * metadata client is created on first use from this service's Url and Credentials, so both must be
 * set before the first Retrieve.
 */
using System;
using FetchXmlWizard.LocalCrmService3;
using FetchXmlWizard.MetadataService3;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace ralviro.CRM.Fetch
{
    public class FetchService : FetchXmlWizard.LocalCrmService3.CrmService
    {
        private FetchXmlWizard.MetadataService3.MetadataService _metadataService;

        /// <summary>
        /// Metadata cache keyed by entity name; each name is fetched once, and entries are never
        /// removed for the life of the instance.
        /// </summary>
        private ListDictionary _entityMetadata = new ListDictionary();

        public FetchService()
            : base()
        {
        }

        private FetchXmlWizard.MetadataService3.MetadataService MetadataService
        {
            get
            {
                // Url and credentials are copied only here, so later changes to this service's Url
                // or Credentials do not reach the cached metadata client.
                if (_metadataService == null)
                {
                    _metadataService = new FetchXmlWizard.MetadataService3.MetadataService();
                    //This just transforms "http://.../MSCRMServices/2007/CrmService.asmx" 
                    //to "http://.../mscrmservices/2007/metadataservice.asmx"
                    _metadataService.Url = Url.ToLower().Replace("crmservice.asmx", "metadataservice.asmx");
                    _metadataService.Credentials = this.Credentials;
                }

                return _metadataService;
            }
        }

        private EntityMetadata GetEntityMetadata(string entityName)
        {
            EntityMetadata metadata;
            if (_entityMetadata.Contains(entityName))
            {
                metadata = (FetchXmlWizard.MetadataService3.EntityMetadata)_entityMetadata[entityName];
            }
            else
            {
                // The Contains check above ensures Add never sees a duplicate key.
                metadata = MetadataService.RetrieveEntityMetadata(entityName, EntityFlags.EntityOnly);
                _entityMetadata.Add(entityName, metadata);
            }

            return metadata;
        }

        public CrmEntity Retrieve(string entityName, Guid entityId, ColumnSet columns)
        {
            string idAttribute = GetEntityMetadata(entityName).PrimaryKey;

            string xml = FetchXml.Retrieve;
            // The template's placeholders {0} to {3} receive, in order, the entity name, the
            // column set, the primary key attribute name and the record id.
            xml = string.Format(xml, entityName, columns, idAttribute, entityId);
            string result = Fetch(xml);
            CrmEntityCollection entities = new CrmEntityCollection(result);
            return entities[0];
        }

        public CrmEntityCollection RetrieveMultiple(string fetchXml)
        {
            string result = Fetch(fetchXml);
            return new CrmEntityCollection(result);
        }
    }
}
