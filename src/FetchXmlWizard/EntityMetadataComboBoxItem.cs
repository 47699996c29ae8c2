/*
 * Wraps entity metadata for a combo box, showing "Name (DisplayName)", with the text built once in
 * the constructor.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard {
	public class EntityMetadataComboBoxItem {
		public EntityMetadataComboBoxItem(EntityMetadata metadata) {
			_metadata = metadata;
			// The text is not rebuilt when the setter replaces the record, and an empty display
			// name leaves "Name ()".
			_displayName = string.Format("{0} ({1})", metadata.Name, metadata.DisplayName);
		}

    private EntityMetadata _metadata;
    private string _displayName;
    public EntityMetadata EntityMetadata {
      get { return _metadata; }
      set { _metadata = value; }
    }
		public override string ToString() {
			return _displayName;
		}
	}
}
