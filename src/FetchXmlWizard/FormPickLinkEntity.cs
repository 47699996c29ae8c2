/*
 * Dialog for choosing how to join another entity to a given entity: either pick an existing
 * relationship from a two-branch tree, or enter the referencing attribute, target entity and
 * target attribute by hand. The constructor fills the tree from the from-entity's ReferencesFrom
 * and ReferencesTo lists. When an existing relationship is passed in, it shows only the matching
 * node; if none matches, it preloads the manual fields. Every selection and mode change ends in
 * CheckOkButton, which enables OK only when the active mode holds a complete choice. After OK, the
 * caller reads SelectedRelationshipMetadata, Alias and LinkType.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
	public partial class FormPickLinkEntity : Form
	{

		/// <summary>
		/// Relationship being edited, or null for a new link; when set, the tree is filtered to it
		/// and the radio buttons, tree and target entity stay disabled.
		/// </summary>
		private RelationshipMetadata _relationshipMetadata = null;
		private EntityMetadata _fromEntity;

		public FormPickLinkEntity(Metadata metadata, EntityMetadata fromEntity, RelationshipMetadata existingRelationshipMetadata, string alias, FetchLinkType linkType)
		{
			InitializeComponent();

			_relationshipMetadata = existingRelationshipMetadata;

			TreeNode relationshipmanyto1 = new TreeNode("many:1 (Lookup fields)");
			TreeNode relationship1tomany = new TreeNode("1:many");
			ccRelationships.Nodes.Add(relationshipmanyto1);
			ccRelationships.Nodes.Add(relationship1tomany);

			_fromEntity = fromEntity;

			LinkEntityNode selectedNode = null;

			List<LinkEntityNode> nodes = new List<LinkEntityNode>();

			// A node is kept only if it matches all four fields of the relationship being edited;
			// with no relationship given, every entry is listed.
			foreach (RelationshipMetadata relMd in _fromEntity.ReferencesFrom)
			{
				bool match = false;
				var newNode = new LinkEntityNode(metadata, relMd, fromEntity, Font);
				if (_relationshipMetadata != null && _relationshipMetadata.ReferencedAttribute == relMd.ReferencedAttribute && _relationshipMetadata.ReferencedEntity == relMd.ReferencedEntity && _relationshipMetadata.ReferencingAttribute == relMd.ReferencingAttribute && _relationshipMetadata.ReferencingEntity == relMd.ReferencingEntity)
				{
					selectedNode = newNode;
					match = true;
				}

				if (_relationshipMetadata == null || match == true)
				{
					nodes.Add(newNode);
				}
			}
			// List.Sort without a comparer needs LinkEntityNode to be comparable, otherwise it
			// throws.
			nodes.Sort();
			relationshipmanyto1.Nodes.AddRange(nodes.ToArray());
			// The same list is reused for the 1:many branch, so it is cleared once its nodes are
			// in the tree.
			nodes.Clear();

			foreach (RelationshipMetadata relMd in _fromEntity.ReferencesTo)
			{
				// Relationships whose two ends are the same entity are left out of the 1:many
				// branch.
				if (relMd.ReferencedEntity == relMd.ReferencingEntity)
				{
					continue;
				}
				bool match = false;
				var newNode = new LinkEntityNode(metadata, relMd, fromEntity, Font);
				if (_relationshipMetadata != null && _relationshipMetadata.ReferencedAttribute == relMd.ReferencedAttribute && _relationshipMetadata.ReferencedEntity == relMd.ReferencedEntity && _relationshipMetadata.ReferencingAttribute == relMd.ReferencingAttribute && _relationshipMetadata.ReferencingEntity == relMd.ReferencingEntity)
				{
					selectedNode = newNode;
					match = true;
				}

				if (_relationshipMetadata == null || match == true)
				{
					nodes.Add(newNode);
				}
			}
			nodes.Sort();
			relationship1tomany.Nodes.AddRange(nodes.ToArray());


			if (selectedNode != null)
			{
				ccRelationships.SelectedNode = selectedNode;
			}

			// Starts disabled; the Checked change below runs RelationshipModeChanged, which
			// recomputes it.
			buttonOk.Enabled = false;

			// The from-entity box is filled unless a matching tree node represents the
			// relationship.
			if (_relationshipMetadata == null || selectedNode == null)
			{
				ccFromEntity.Text = new EntityItem(fromEntity).ToString();
			}

			ccFromAttribute.SetEntityMetadata(fromEntity);
			ccToEntity.SetMetadata(metadata);

			// Setting Checked raises CheckedChanged, so RelationshipModeChanged sets the enabled
			// states here.
			ccUseRelationship.Checked = true;
			if (_relationshipMetadata != null)
			{
				ccUseRelationship.Enabled = false;
				ccSpecifyRelationship.Enabled = false;

				// No node matched, so the manual fields are preloaded and manual mode selected.
				// The target entity is set before its attribute because
				// ccToEntity_SelectedIndexChanged fills ccToAttribute.
				if (selectedNode == null)
				{
					ccFromAttribute.SelectedAttributeName = _relationshipMetadata.ReferencingAttribute;
					ccToEntity.SelectedEntityName = _relationshipMetadata.ReferencedEntity;
					ccToAttribute.SelectedAttributeName = _relationshipMetadata.ReferencedAttribute;

					ccSpecifyRelationship.Checked = true;
				}
			}

			// Selects by enum name, which matches the list items; an unknown name leaves no
			// selection, read back as Default.
			ccLinkType.SelectedItem = linkType.ToString();

			ccAlias.Text = alias;
		}
		/// <summary>
		/// Linear search by exact name; returns null when no entity matches.
		/// </summary>
		public static EntityMetadata GetEntityMetadata(Metadata metadata, string entityName)
		{
			foreach (EntityMetadata md in metadata.Entities)
			{
				if (md.Name == entityName)
				{
					return md;
				}
			}
			return null;
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		/// <summary>
		/// In tree mode a selected branch header yields null; in manual mode a new relationship is
		/// built with the from-entity as referencing side, and any name not yet chosen stays null.
		/// </summary>
		public RelationshipMetadata SelectedRelationshipMetadata
		{
			get
			{
				if (ccUseRelationship.Checked)
				{
					LinkEntityNode node = ccRelationships.SelectedNode as LinkEntityNode;
					if (node != null)
					{
						return node.RelationshipMetadata;
					}
					return null;
				}
				else
				{
					RelationshipMetadata relMd = new RelationshipMetadata();
					relMd.ReferencingEntity = _fromEntity.Name;
					relMd.ReferencingAttribute = ccFromAttribute.SelectedAttributeName;
					relMd.ReferencedEntity = ccToEntity.SelectedEntityName;
					relMd.ReferencedAttribute = ccToAttribute.SelectedAttributeName;
					return relMd;
				}
			}
		}

		public string Alias
		{
			get
			{
				// For example "  a1 " gives "a1", while blank or whitespace-only text gives null.
				string alias = ccAlias.Text.Trim();
				return alias.Length == 0 ? null : alias;
			}
		}

		public FetchLinkType LinkType
		{
			get
			{
				string linkType = ccLinkType.SelectedItem == null ? string.Empty : ccLinkType.SelectedItem.ToString();
				switch (linkType)
				{
					case "Inner": return FetchLinkType.Inner;
					case "Natural": return FetchLinkType.Natural;
					case "Outer": return FetchLinkType.Outer;
					default: return FetchLinkType.Default;
				}
			}
		}

		private void ccEntityList_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (buttonOk.Enabled)
			{
				buttonOk_Click(sender, e);
			}
		}

		/// <summary>
		/// Only accepts when OK is already enabled, so double-clicking a branch header does
		/// nothing.
		/// </summary>
		private void ccRelationships_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (buttonOk.Enabled)
			{
				buttonOk_Click(sender, e);
			}
		}

		private void RelationshipModeChanged(object sender, System.EventArgs e)
		{
			// When editing an existing relationship, the tree and target entity stay disabled in
			// either mode, so only the attributes can change.
			bool allowCustomization = (_relationshipMetadata == null);

			ccRelationships.Enabled = ccUseRelationship.Checked && allowCustomization;

			labelFromEntity.Enabled = ccSpecifyRelationship.Checked;
			labelFromAttribute.Enabled = ccSpecifyRelationship.Checked;
			labelToAttribute.Enabled = ccSpecifyRelationship.Checked;
			labelToEntity.Enabled = ccSpecifyRelationship.Checked && allowCustomization;

			ccFromAttribute.Enabled = ccSpecifyRelationship.Checked;
			ccToAttribute.Enabled = ccSpecifyRelationship.Checked;
			ccToEntity.Enabled = ccSpecifyRelationship.Checked && allowCustomization;

			CheckOkButton();
		}

		private void CheckOkButton()
		{
			if (ccUseRelationship.Checked)
			{
				// Branch headers are plain TreeNodes, so selecting one keeps OK disabled.
				buttonOk.Enabled = (ccRelationships.SelectedNode as LinkEntityNode) != null;
			}
			else
			{
				buttonOk.Enabled = (ccFromAttribute.SelectedAttributeMetadata != null && ccToEntity.SelectedEntityMetadata != null && ccToAttribute.SelectedAttributeMetadata != null);
			}
		}

		/// <summary>
		/// Overload with the TreeViewEventHandler signature so AfterSelect can use it.
		/// </summary>
		private void CheckOkButton(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			CheckOkButton();
		}

		private void ccFromAttribute_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckOkButton();
		}

		private void ccToEntity_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Reloads the target attribute list for the new entity before validating.
			ccToAttribute.SetEntityMetadata(ccToEntity.SelectedEntityMetadata);
			CheckOkButton();
		}

		private void ccToAttribute_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CheckOkButton();
		}
	}
}
