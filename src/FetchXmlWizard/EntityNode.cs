using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
    /// <summary>
    /// Tree node of the query's entity or of one of its link entities. EntityMetadata is null
    /// when the metadata is not loaded or does not know the entity.
    /// </summary>
    public class EntityNode : TreeNode
    {
        private FetchEntityBase _entity;
        private EntityMetadata _entityMetadata;

        public EntityNode(FetchEntityBase entity, EntityMetadata entityMetadata)
        {
            _entity = entity;
            _entityMetadata = entityMetadata;

            // A link shows how it joins, e.g. "contact (parentcustomerid -> accountid) as c Outer".
            Text = entity.EntityName;
            FetchLinkEntity link = entity as FetchLinkEntity;
            if (link != null)
            {
                Text += string.Format(" ({0} -> {1})", link.From, link.To);
                if (!string.IsNullOrEmpty(link.Alias))
                    Text += " as " + link.Alias;
                if (link.LinkType != FetchLinkType.Default)
                    Text += " " + link.LinkType;
            }
        }

        public FetchEntityBase Entity
        {
            get { return _entity; }
        }

        public EntityMetadata EntityMetadata
        {
            get { return _entityMetadata; }
        }
    }
}
