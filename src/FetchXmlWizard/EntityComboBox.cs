/*
 * A sorted combo box of entities. SetMetadata refills the list from a metadata object, optionally
 * starting with an empty string item. The two selection properties read or set the choice through
 * the entity wrapper items, matching by entity name. HasEmptyOption is only read while filling, so
 * it has to be set before SetMetadata for the empty item to appear.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using FetchXmlWizard.LocalCrmService3;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard
{
    public class EntityComboBox : ComboBox
    {
        private IContainer components;
        private bool _hasEmptyOption;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Component Designer generated code
        /// <summary>
        /// Sorted = true orders items by their text, so entities do not keep metadata order and the
        /// empty item sorts to the top.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Sorted = true;
            this.ResumeLayout(false);
        }
        #endregion

        public EntityComboBox()
        {
            InitializeComponent();
        }

        public EntityComboBox(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }
   
        public bool HasEmptyOption
        {
            get
            {
                return _hasEmptyOption;
            }
            set
            {
                _hasEmptyOption = value;
            }
        }

        public void SetMetadata(FetchXmlWizard.MetadataService3.Metadata metadata)
        {
            // Clearing first makes repeated calls replace the list rather than append to it; a
            // null metadata leaves only the optional empty item.
            Items.Clear();
            if (_hasEmptyOption)
            {
                Items.Add(string.Empty);
            }

            if (metadata != null)
            {
                foreach (FetchXmlWizard.MetadataService3.EntityMetadata entity in metadata.Entities)
                {
                    Items.Add(new EntityItem(entity));
                }
            }
        }

        public FetchXmlWizard.MetadataService3.EntityMetadata SelectedEntityMetadata
        {
            get
            {
                // The empty string item is not an EntityItem, so choosing it yields null, the same
                // as no selection.
                EntityItem item = SelectedItem as EntityItem;
                if (item != null)
                {
                    return item.EntityMetadata;
                }

                return null;
            }
            set
            {
                // Delegates to the name setter, so a null value, or an entity not in the list,
                // clears the selection.
                SelectedEntityName = value == null ? null : value.Name;
            }
        }

        public string SelectedEntityName
        {
            get
            {
                EntityItem item = SelectedItem as EntityItem;
                if (item != null)
                {
                    return item.EntityMetadata.Name;
                }

                return null;
            }
            set
            {
                if (value != null)
                {
                    // Linear scan using ordinal, case-sensitive string equality; if two items
                    // share a name, the first one wins.
                    foreach (object item in Items)
                    {
                        if (item is EntityItem)
                        {
                            EntityItem entityItem = item as EntityItem;
                            if (entityItem.EntityMetadata.Name == value)
                            {
                                SelectedItem = entityItem;
                                return;
                            }
                        }
                    }
                }

                SelectedItem = null;
            }
        }
    }
}
