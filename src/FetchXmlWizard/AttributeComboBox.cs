/*
 * A sorted combo box that lists an entity's attributes from CRM metadata and lets callers read or
 * set the selection either by metadata object or by attribute name. SetEntityMetadata rebuilds the
 * items, optionally starting with a blank entry, and wraps each attribute in a private item type
 * whose text is the label shown. The selection properties unwrap that item again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace FetchXmlWizard
{
    public class AttributeComboBox : System.Windows.Forms.ComboBox
    {
        private System.ComponentModel.IContainer components;

        private bool _hasEmptyOption = false;

        protected override void Dispose(bool disposing)
        {
            	if (disposing && components != null)
			    {
				    components.Dispose();
			    }
			base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.SuspendLayout();
			// 
			// AttributeComboBox
			// 
            this.Sorted = true;       
			this.ResumeLayout(false);
        }
        #endregion

        public AttributeComboBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers the control with the container so that it is disposed along with it. A null
        /// container throws before InitializeComponent runs.
        /// </summary>
        public AttributeComboBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        private class AttributeItem
        {
            private MetadataService3.AttributeMetadata _attributeMetadata;
            private string _displayName;

            public AttributeItem(MetadataService3.AttributeMetadata attributeMetadata)
            {
                _attributeMetadata = attributeMetadata;
                // The label is the bare name when there is no display name, and otherwise both
                // joined. For example, Name "fullname" with DisplayName "Full Name" gives
                // "fullname - Full Name". Because the box is sorted, this text decides the order.
                if (String.IsNullOrEmpty(_attributeMetadata.DisplayName))
                    _displayName = _attributeMetadata.Name;
                else
                    _displayName = String.Format("{0} - {1}", _attributeMetadata.Name, _attributeMetadata.DisplayName);
            }

            public override string ToString()
            {
                return _displayName;
            }

            public MetadataService3.AttributeMetadata AttributeMetadata
            {
                get { return _attributeMetadata; }
            }
        }

        public bool HasEmptyOption
        {
            get { return _hasEmptyOption; }
            set { _hasEmptyOption = value; }
        }

        public void SetEntityMetadata(MetadataService3.EntityMetadata entityMetadata)
        {
            Items.Clear();
            // The blank entry is a plain string, not an AttributeItem, so selecting it makes both
            // selection getters return null. Being an empty string, it sorts ahead of every label.
            // HasEmptyOption only matters when this method runs.
            if (_hasEmptyOption)
                Items.Add(String.Empty);
            // A null entityMetadata leaves only the optional blank entry. Attributes with
            // AttributeOf set are skipped.
            if (entityMetadata != null)
                foreach (MetadataService3.AttributeMetadata attrMeta in entityMetadata.Attributes)
                {
                    if (attrMeta.AttributeOf == null)
                        Items.Add(new AttributeItem(attrMeta));
                }
        }

        public MetadataService3.AttributeMetadata SelectedAttributeMetadata
        {
            get
            {
                AttributeItem item = SelectedItem as AttributeItem;
                if (item != null)
                    return item.AttributeMetadata;
                else
                    return null;
            }
            set
            {
                // Matches by Name only, so any metadata object with the same name selects the
                // existing item. Null clears the selection.
                SelectedAttributeName = value == null ? null : value.Name;
            }
        }

        public string SelectedAttributeName
        {
            get
            {
                AttributeItem item = SelectedItem as AttributeItem;
                if (item != null)
                    return item.AttributeMetadata.Name;
                else
                    return null;
            }
            set
            {
                // Takes the first item whose name equals value, using case-sensitive string
                // equality. A null or unmatched name falls through to clear the selection.
                if (value != null)
                    foreach (object o in Items)
                    {
                        if (o is AttributeItem)
                        {
                            AttributeItem item = o as AttributeItem;
                            if (item.AttributeMetadata.Name == value)
                            {
                                SelectedItem = item;
                                return;
                            }
                        }
                    }
                SelectedItem = null;
            }
        }
    }
}
