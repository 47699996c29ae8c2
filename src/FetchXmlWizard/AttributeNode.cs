/*
 * Tree nodes for an entity's attributes in a tree view. A regular node wraps one attribute
 * metadata object and shows its name, with the display name in brackets when one exists. The "All
 * Attributes" node carries no metadata. Both nodes use a regular-style copy of the given font and
 * an image key that the tree's image list has to supply.
 */
using System.Windows.Forms;
using System.Drawing;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard
{
    public class AttributeNode : TreeNode 
    {
        private AttributeMetadata _attributeMetadata;

        /// <summary>
        /// Lets AllAttributesNode build a node without metadata, so its AttributeMetadata property
        /// returns null.
        /// </summary>
        protected AttributeNode() { }

        public AttributeNode(AttributeMetadata attributeMetadata, Font baseFont)
        {
            _attributeMetadata = attributeMetadata;
            Text = _attributeMetadata.DisplayName == null ? _attributeMetadata.Name : string.Format("{0} ({1})", _attributeMetadata.Name, _attributeMetadata.DisplayName);
            NodeFont = new Font(baseFont, FontStyle.Regular);
            ImageKey = "attribute.ico";
            SelectedImageKey = "attribute.ico";
        }

        public AttributeMetadata AttributeMetadata
        {
            get
            {
                return _attributeMetadata;
            }
        }

        public EntityNode EntityNode
        {
            get
            {
                // Null when the node has no parent or sits under a node that is not an EntityNode.
                return Parent as EntityNode;
            }
        }
    }

    public class AllAttributesNode : AttributeNode
    {
        public AllAttributesNode(Font baseFont)
        {
            Text = "All Attributes";
            NodeFont = new Font(baseFont, FontStyle.Regular);
            ImageKey = "AllAttributes.ico";
            SelectedImageKey = "AllAttributes.ico";
        }
    }
}
