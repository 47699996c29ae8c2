/*
 * Shows a FetchStatement as a tree and edits it in place from a right-click menu built for the
 * node under the pointer. Each node carries the model object it shows: an EntityNode holds its
 * entity, and filter, condition and order nodes hold theirs in Tag. A menu handler therefore
 * changes that object directly and then calls OnChanged, which compares the count state with
 * _aggregate to raise the aggregate events. Metadata is optional: without it entity nodes carry
 * null metadata, and items whose dialogs need attribute or relationship lists are left out.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;
using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
    /// <summary>
    /// Tree of a fetch statement: the entity with its attributes, filter, orders and link
    /// entities. A right-click opens a menu that edits the part under the mouse through the
    /// wizard's dialogs; after each change the tree is rebuilt and ContentChanged raised.
    /// </summary>
    public class FetchControl : TreeView
    {
        /// <summary>
        /// Starts with a new FetchStatement, so Select Entity has an object to set the entity on
        /// before any statement is assigned.
        /// </summary>
        private FetchStatement _fetchStatement = new FetchStatement();
        /// <summary>
        /// Null until assigned; while null, every entity node gets null metadata and Select Entity
        /// offers no entities.
        /// </summary>
        private Metadata _metadata;
        /// <summary>
        /// Whether the main entity's columns were a count aggregate after the last change.
        /// </summary>
        private bool _aggregate;

        /// <summary>
        /// Follows every edit made through the menu, after the rebuild; assigning FetchStatement or
        /// Metadata rebuilds without raising it.
        /// </summary>
        public event EventHandler ContentChanged;
        /// <summary>
        /// Raised when a menu edit turns the main entity's columns into a count; AggregateRemoved
        /// is raised when one turns them back. A count already present in an assigned statement
        /// raises neither.
        /// </summary>
        public event EventHandler AggregateSpecified;
        public event EventHandler AggregateRemoved;

        public FetchControl()
        {
        }

        public FetchControl(IContainer container)
        {
            // Adding the control to the designer's container lets that container dispose it along
            // with its other components.
            container.Add(this);
        }

        /// <summary>
        /// The statement is kept as the very object given, so changes made to it elsewhere show
        /// in the next rebuild.
        /// </summary>
        public FetchStatement FetchStatement
        {
            get { return _fetchStatement; }
            set
            {
                _fetchStatement = value;
                // _aggregate is recomputed without raising the aggregate events, so those events
                // report only changes made through the menu, not the state of a newly assigned
                // statement.
                _aggregate = IsAggregate();
                RebuildTree();
            }
        }

        public Metadata Metadata
        {
            get { return _metadata; }
            set
            {
                // Rebuilding looks up each entity's metadata again. Attribute nodes built earlier
                // from bare names pick up the loaded details, and the menus gain the items that
                // need metadata.
                _metadata = value;
                RebuildTree();
            }
        }

        /// <summary>
        /// Only the main entity is checked; a count on a link entity's columns is not looked at.
        /// </summary>
        private bool IsAggregate()
        {
            FetchEntity entity = _fetchStatement.Entity;
            return entity != null && entity.Columns != null && entity.Columns.Aggregate == FetchAggregate.Count;
        }

        private EntityMetadata GetEntityMetadata(string entityName)
        {
            // Returns null whenever no metadata is assigned; otherwise the lookup is left to
            // FormPickLinkEntity.GetEntityMetadata.
            return _metadata == null ? null : FormPickLinkEntity.GetEntityMetadata(_metadata, entityName);
        }

        private void OnChanged()
        {
            // The new state is compared with the old before _aggregate is overwritten. For
            // example, old false and new true raises only AggregateSpecified, and equal states
            // raise neither event.
            bool aggregate = IsAggregate();
            if (aggregate && !_aggregate && AggregateSpecified != null)
                AggregateSpecified(this, EventArgs.Empty);
            if (!aggregate && _aggregate && AggregateRemoved != null)
                AggregateRemoved(this, EventArgs.Empty);
            _aggregate = aggregate;

            // The tree is rebuilt before ContentChanged, so its handlers already see nodes for the
            // edited statement.
            RebuildTree();
            if (ContentChanged != null)
                ContentChanged(this, EventArgs.Empty);
        }

        #region Tree

        private void RebuildTree()
        {
            // The tree is always rebuilt from scratch, so the selection and any collapsed nodes
            // are lost and ExpandAll opens everything again. BeginUpdate and EndUpdate hold back
            // repainting meanwhile.
            BeginUpdate();
            Nodes.Clear();
            if (_fetchStatement != null && _fetchStatement.Entity != null)
                Nodes.Add(CreateEntityNode(_fetchStatement.Entity));
            ExpandAll();
            EndUpdate();
        }

        private EntityNode CreateEntityNode(FetchEntityBase entity)
        {
            // Each entity, including link entities reached through the recursion below, looks up
            // its metadata by its own name. A link can therefore have metadata while its parent
            // has none.
            EntityMetadata entityMetadata = GetEntityMetadata(entity.EntityName);
            EntityNode node = new EntityNode(entity, entityMetadata);

            FetchColumnSet columns = entity.Columns;
            // AllColumns gives a single AllAttributesNode and leaves any names in the column list
            // unshown.
            if (columns != null && columns.AllColumns)
            {
                node.Nodes.Add(new AllAttributesNode(Font));
            }
            else if (columns != null)
            {
                foreach (string column in columns.Columns)
                {
                    AttributeMetadata attributeMetadata = null;
                    if (entityMetadata != null)
                        attributeMetadata = Array.Find(entityMetadata.Attributes, a => a.Name == column);
                    // A column not found in the metadata, or any column when the entity has no
                    // metadata, still gets a node from a bare AttributeMetadata carrying only its
                    // name.
                    if (attributeMetadata == null)
                    {
                        attributeMetadata = new AttributeMetadata();
                        attributeMetadata.Name = column;
                    }
                    AttributeNode attributeNode = new AttributeNode(attributeMetadata, Font);
                    node.Nodes.Add(attributeNode);
                    // A count is taken once, on the first column, as the FetchXML says.
                    if (columns.Aggregate == FetchAggregate.Count)
                    {
                        // Appends to the text AttributeNode set. For example, first column
                        // accountid with alias total gains " count as total", and the remaining
                        // columns get no node.
                        attributeNode.Text += string.Format(" count as {0}", columns.Alias);
                        break;
                    }
                }
            }

            if (entity.Filter != null)
                node.Nodes.Add(CreateFilterNode(entity.Filter));

            foreach (FetchOrder order in entity.Orders)
            {
                // The Tag lets CreateContextMenu find the order again from the node the menu was
                // opened on.
                TreeNode orderNode = new TreeNode("Order by " + order.Attribute + (order.Descending ? " (descending)" : string.Empty));
                orderNode.Tag = order;
                orderNode.NodeFont = new Font(Font, FontStyle.Regular);
                node.Nodes.Add(orderNode);
            }

            foreach (FetchLinkEntity linkEntity in entity.LinkEntities)
                node.Nodes.Add(CreateEntityNode(linkEntity));

            return node;
        }

        private TreeNode CreateFilterNode(FetchFilter filter)
        {
            // Any filter type other than Or is shown as AND. Tag ties the node to its filter; the
            // handlers also read a parent node's Tag to remove a nested filter or condition.
            TreeNode node = new TreeNode(filter.FilterType == FetchFilterType.Or ? "Filter (OR)" : "Filter (AND)");
            node.Tag = filter;
            node.NodeFont = new Font(Font, FontStyle.Italic);
            foreach (FetchCondition condition in filter.Conditions)
            {
                string[] values = new string[condition.Values.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = condition.Values[i].ToString();
                // With no values the format leaves a trailing space that Trim removes; several
                // values are joined with commas after the operator.
                TreeNode conditionNode = new TreeNode(string.Format("{0} {1} {2}", condition.Attribute, condition.ConditionOperator, string.Join(", ", values)).Trim());
                conditionNode.Tag = condition;
                conditionNode.NodeFont = new Font(Font, FontStyle.Regular);
                node.Nodes.Add(conditionNode);
            }
            // Nested filters come after the conditions and recurse, so the tree's depth follows
            // the filter nesting.
            foreach (FetchFilter nested in filter.Filters)
                node.Nodes.Add(CreateFilterNode(nested));
            return node;
        }

        /// <summary>
        /// The entity node a node belongs to: the node itself or its nearest entity ancestor.
        /// </summary>
        private static EntityNode OwningEntityNode(TreeNode node)
        {
            // Returns null for a null node or one with no entity ancestor; casting null is
            // allowed.
            while (node != null && !(node is EntityNode))
                node = node.Parent;
            return (EntityNode)node;
        }

        #endregion

        #region Context menu

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Right)
            {
                // GetNodeAt gives null over empty space, which leads to a menu with only Select
                // Entity. The menu is built afresh on each right-click, since every edit rebuilds
                // the tree and replaces the nodes a menu captured.
                SelectedNode = GetNodeAt(e.Location);
                CreateContextMenu(SelectedNode).Show(this, e.Location);
            }
        }

        /// <summary>
        /// The sections below are separate checks, so one node can gather items from several. For
        /// example, the main entity node gets Select Entity plus, with metadata, the entity items.
        /// Each handler changes the model object captured when the menu was built and then calls
        /// OnChanged.
        /// </summary>
        private ContextMenuStrip CreateContextMenu(TreeNode node)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            EntityNode entityNode = OwningEntityNode(node);
            EntityMetadata entityMetadata = entityNode == null ? null : entityNode.EntityMetadata;

            if (node == null || (node is EntityNode && node.Parent == null))
            {
                ToolStripMenuItem selectEntity = new ToolStripMenuItem("Select Entity");
                ToolStripComboBox entities = new ToolStripComboBox();
                entities.DropDownStyle = ComboBoxStyle.DropDownList;
                entities.Sorted = true;
                if (_metadata != null)
                    foreach (EntityMetadata md in _metadata.Entities)
                        entities.Items.Add(new EntityMetadataComboBoxItem(md));
                entities.SelectedIndexChanged += delegate
                {
                    // Closing the menu first hides the drop-down before the rebuild. The new
                    // FetchEntity replaces the old main entity, so its columns, filter, orders and
                    // link entities are dropped.
                    menu.Close();
                    _fetchStatement.Entity = new FetchEntity(((EntityMetadataComboBoxItem)entities.SelectedItem).EntityMetadata.Name);
                    OnChanged();
                };
                selectEntity.DropDownItems.Add(entities);
                menu.Items.Add(selectEntity);
            }

            // The entity items need the entity's metadata, since their dialogs and the order list
            // are filled from it.
            if (node is EntityNode && entityMetadata != null)
            {
                FetchEntityBase entity = entityNode.Entity;
                menu.Items.Add("Attributes...", null, delegate
                {
                    // The column set is assigned to the entity only when the dialog returns OK.
                    // The third argument tells the dialog whether this is the main entity.
                    FetchColumnSet columns = entity.Columns ?? new FetchColumnSet();
                    if (new FormPickAttributes(entityMetadata, columns, node.Parent == null).ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        entity.Columns = columns;
                        OnChanged();
                    }
                });
                // An entity holds one top-level filter, so Add Filter is offered only while there
                // is none; further filters are nested from a filter node's menu. The dialog only
                // chooses the type, and the new filter starts without conditions.
                if (entity.Filter == null)
                {
                    menu.Items.Add("Add Filter...", null, delegate
                    {
                        FormEditFilter form = new FormEditFilter(FetchFilterType.And);
                        if (form.ShowDialog(FindForm()) == DialogResult.OK)
                        {
                            entity.Filter = new FetchFilter(form.FilterType);
                            OnChanged();
                        }
                    });
                }
                menu.Items.Add("Add Link Entity...", null, delegate
                {
                    // The link starts without a name; SetLink fills in its entity, attributes,
                    // alias and link type, and it is added to the parent only on OK.
                    FetchLinkEntity linkEntity = new FetchLinkEntity(null);
                    if (ShowLinkDialog(new FormPickLinkEntity(_metadata, entityMetadata, null, null, FetchLinkType.Default), linkEntity, entity))
                    {
                        entity.LinkEntities.Add(linkEntity);
                        OnChanged();
                    }
                });

                ToolStripMenuItem addOrder = new ToolStripMenuItem("Add Order");
                ToolStripComboBox attributes = new ToolStripComboBox();
                attributes.DropDownStyle = ComboBoxStyle.DropDownList;
                attributes.Sorted = true;
                // Attributes with an AttributeOf value, which belong to another attribute, are
                // left out of the order list.
                foreach (AttributeMetadata attributeMetadata in entityMetadata.Attributes)
                    if (attributeMetadata.AttributeOf == null)
                        attributes.Items.Add(new AttributeMetadataComboBoxItem(attributeMetadata));
                attributes.SelectedIndexChanged += delegate
                {
                    menu.Close();
                    entity.Orders.Add(new FetchOrder(((AttributeMetadataComboBoxItem)attributes.SelectedItem).AttributeMetadata.Name));
                    OnChanged();
                };
                addOrder.DropDownItems.Add(attributes);
                menu.Items.Add(addOrder);
            }

            if (node is EntityNode && node.Parent != null)
            {
                // Only link entities are nested under another node, so the entity here is a
                // FetchLinkEntity and the parent is always an EntityNode.
                FetchLinkEntity linkEntity = (FetchLinkEntity)entityNode.Entity;
                EntityNode parentNode = (EntityNode)node.Parent;
                // Editing needs the parent's metadata, since the dialog lists the parent's
                // relationships and GetRelationship rebuilds the current one from it to preselect.
                // Remove is offered either way.
                if (parentNode.EntityMetadata != null)
                {
                    menu.Items.Add("Edit Link Entity...", null, delegate
                    {
                        FormPickLinkEntity form = new FormPickLinkEntity(_metadata, parentNode.EntityMetadata, GetRelationship(linkEntity, parentNode.EntityMetadata), linkEntity.Alias, linkEntity.LinkType);
                        if (ShowLinkDialog(form, linkEntity, parentNode.Entity))
                            OnChanged();
                    });
                }
                menu.Items.Add("Remove", null, delegate
                {
                    // Removing the link also drops everything nested in it, including its own link
                    // entities.
                    parentNode.Entity.LinkEntities.Remove(linkEntity);
                    OnChanged();
                });
            }

            FetchFilter filter = node == null ? null : node.Tag as FetchFilter;
            if (filter != null)
            {
                // A new condition needs the owning entity's attribute list, so without metadata
                // only the filter items are offered.
                if (entityMetadata != null)
                {
                    menu.Items.Add("Add Condition...", null, delegate
                    {
                        FetchCondition condition = new FetchCondition(null);
                        // The dialog fills in the new condition, which joins the filter only on
                        // OK.
                        if (new FormEditCondition(entityMetadata, condition).ShowDialog(FindForm()) == DialogResult.OK)
                        {
                            filter.Conditions.Add(condition);
                            OnChanged();
                        }
                    });
                }
                menu.Items.Add("Add Filter...", null, delegate
                {
                    FormEditFilter form = new FormEditFilter(FetchFilterType.And);
                    if (form.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        filter.Filters.Add(new FetchFilter(form.FilterType));
                        OnChanged();
                    }
                });
                menu.Items.Add("Filter Type...", null, delegate
                {
                    FormEditFilter form = new FormEditFilter(filter.FilterType);
                    if (form.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        filter.FilterType = form.FilterType;
                        OnChanged();
                    }
                });
                menu.Items.Add("Remove", null, delegate
                {
                    // The top-level filter belongs to the entity; a nested one is removed from the
                    // filter held in its parent node's Tag. Either way the removed filter takes
                    // its conditions and nested filters with it.
                    if (node.Parent is EntityNode)
                        ((EntityNode)node.Parent).Entity.Filter = null;
                    else
                        ((FetchFilter)node.Parent.Tag).Filters.Remove(filter);
                    OnChanged();
                });
            }

            FetchCondition existingCondition = node == null ? null : node.Tag as FetchCondition;
            if (existingCondition != null)
            {
                if (entityMetadata != null)
                {
                    menu.Items.Add("Edit Condition...", null, delegate
                    {
                        // The dialog is given the existing condition itself; OnChanged and the
                        // rebuild run only on OK.
                        if (new FormEditCondition(entityMetadata, existingCondition).ShowDialog(FindForm()) == DialogResult.OK)
                            OnChanged();
                    });
                }
                // A condition node's parent is always a filter node, whose Tag holds the filter to
                // remove the condition from.
                menu.Items.Add("Remove", null, delegate
                {
                    ((FetchFilter)node.Parent.Tag).Conditions.Remove(existingCondition);
                    OnChanged();
                });
            }

            if (node is AttributeNode)
            {
                menu.Items.Add("Remove", null, delegate
                {
                    FetchEntityBase entity = entityNode.Entity;
                    // For example, with columns name and city, removing city leaves name, and then
                    // removing name leaves none, so the whole column set is cleared. An
                    // AllAttributesNode clears the set without touching its list.
                    if (!(node is AllAttributesNode))
                        entity.Columns.Columns.Remove(((AttributeNode)node).AttributeMetadata.Name);
                    // A count node stands for the count; without it or any column left the
                    // entity returns no attributes and no count.
                    if (node is AllAttributesNode || entity.Columns.Columns.Count == 0 || entity.Columns.Aggregate == FetchAggregate.Count)
                        entity.Columns = null;
                    OnChanged();
                });
            }

            // The owning entity node of an order node is its parent, whose entity holds the order
            // list.
            FetchOrder order = node == null ? null : node.Tag as FetchOrder;
            if (order != null)
            {
                // The check mark shows the current direction, and a click flips it.
                ToolStripMenuItem descending = new ToolStripMenuItem("Descending");
                descending.Checked = order.Descending;
                descending.Click += delegate
                {
                    order.Descending = !order.Descending;
                    OnChanged();
                };
                menu.Items.Add(descending);
                menu.Items.Add("Remove", null, delegate
                {
                    entityNode.Entity.Orders.Remove(order);
                    OnChanged();
                });
            }

            return menu;
        }

        /// <summary>
        /// The relationship a link entity was made from, in the form FormPickLinkEntity lists it:
        /// 1:many where another entity looks the parent up through the link's from, else many:1.
        /// </summary>
        private static RelationshipMetadata GetRelationship(FetchLinkEntity linkEntity, EntityMetadata parentMetadata)
        {
            RelationshipMetadata relationship = new RelationshipMetadata();
            // Example: parent account, link contact from parentcustomerid to accountid. If
            // account's ReferencesTo has contact.parentcustomerid referencing accountid, that
            // 1:many relationship results. Otherwise account is taken to hold the lookup in
            // accountid, pointing at contact's parentcustomerid.
            bool oneToMany = Array.Exists(parentMetadata.ReferencesTo, r => r.ReferencingEntity == linkEntity.EntityName && r.ReferencingAttribute == linkEntity.From && r.ReferencedAttribute == linkEntity.To);
            relationship.ReferencingEntity = oneToMany ? linkEntity.EntityName : parentMetadata.Name;
            relationship.ReferencingAttribute = oneToMany ? linkEntity.From : linkEntity.To;
            relationship.ReferencedEntity = oneToMany ? parentMetadata.Name : linkEntity.EntityName;
            relationship.ReferencedAttribute = oneToMany ? linkEntity.To : linkEntity.From;
            return relationship;
        }

        /// <summary>
        /// Shows the link dialog and on OK sets the link from it. The link is set while the dialog
        /// closes, since Mono clears the relationship tree's selection once it has closed.
        /// </summary>
        private bool ShowLinkDialog(FormPickLinkEntity form, FetchLinkEntity linkEntity, FetchEntityBase parent)
        {
            form.FormClosing += delegate
            {
                if (form.DialogResult == DialogResult.OK)
                    SetLink(linkEntity, parent, form);
            };
            // Returns whether the dialog ended with OK; the caller then adds or keeps the link and
            // calls OnChanged.
            return form.ShowDialog(FindForm()) == DialogResult.OK;
        }

        /// <summary>
        /// Fetch's to names the attribute on the parent entity and from the attribute on the
        /// linked entity.
        /// </summary>
        private static void SetLink(FetchLinkEntity linkEntity, FetchEntityBase parent, FormPickLinkEntity form)
        {
            // When the parent holds the lookup, the link joins to the referenced entity. For
            // example, parent contact with contact.parentcustomerid referencing account.accountid
            // gives link account, from accountid, to parentcustomerid. Otherwise the linked entity
            // holds the lookup, and a relationship of the parent with itself takes the first
            // branch.
            RelationshipMetadata relationship = form.SelectedRelationshipMetadata;
            if (relationship.ReferencingEntity == parent.EntityName)
            {
                linkEntity.EntityName = relationship.ReferencedEntity;
                linkEntity.From = relationship.ReferencedAttribute;
                linkEntity.To = relationship.ReferencingAttribute;
            }
            else
            {
                linkEntity.EntityName = relationship.ReferencingEntity;
                linkEntity.From = relationship.ReferencingAttribute;
                linkEntity.To = relationship.ReferencedAttribute;
            }
            linkEntity.Alias = form.Alias;
            linkEntity.LinkType = form.LinkType;
        }

        #endregion
    }
}
