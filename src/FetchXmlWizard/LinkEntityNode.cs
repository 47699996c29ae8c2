/*
 * Tree node for one relationship between entities, labelled
 * "ReferencingEntity.ReferencingAttribute -> ReferencedEntity.ReferencedAttribute" in italics and
 * sortable by that label. The constructor picks the entity on the far side from the given one and
 * looks up its metadata to build an icon key from its object type code. If that lookup throws, the
 * node keeps no icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard {
  class LinkEntityNode : TreeNode, IComparable<LinkEntityNode> {

    public LinkEntityNode(Metadata metadata, RelationshipMetadata relationshipMetadata, EntityMetadata fromEntityMetadata, Font baseFont) {
      _relationshipMetadata = relationshipMetadata;
      Text = string.Format("{0}.{1} -> {2}.{3}",
        _relationshipMetadata.ReferencingEntity, 
        _relationshipMetadata.ReferencingAttribute,
        _relationshipMetadata.ReferencedEntity,
        _relationshipMetadata.ReferencedAttribute);
      // Derives an italic copy of the tree's font, so link nodes stand apart from entity nodes.
      NodeFont = new Font(baseFont, FontStyle.Italic);
      try {
        string linkedEntity;
        // When the starting entity is the referenced side, the icon comes from the referencing
        // entity; otherwise it comes from the referenced one.
        if (_relationshipMetadata.ReferencedEntity == fromEntityMetadata.Name) {
          linkedEntity = _relationshipMetadata.ReferencingEntity;
        } else {
          linkedEntity = _relationshipMetadata.ReferencedEntity;
        }
        EntityMetadata metadataLinkedEntity = FormPickLinkEntity.GetEntityMetadata(metadata, linkedEntity);
        ImageKey = string.Format("ico_16_{0}.gif", metadataLinkedEntity.ObjectTypeCode);
        SelectedImageKey = ImageKey;
      }
      catch { }
    }

    private RelationshipMetadata _relationshipMetadata;
    public RelationshipMetadata RelationshipMetadata {
      get { return _relationshipMetadata; }
    }

    #region IComparable<LinkEntityNode> Members

    public int CompareTo(LinkEntityNode other) {
      // Orders nodes by their label text, using a culture-sensitive comparison.
      return string.Compare(Text, other.Text);
    }

    #endregion
  }
}
