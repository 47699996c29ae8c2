/*
 * Wraps an attribute metadata record so a combo box can hold it and show the attribute's Name.
 */
using System.Windows.Forms;
using ralviro.CRM.Fetch;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard {
	public class AttributeMetadataComboBoxItem {
	  public AttributeMetadataComboBoxItem(AttributeMetadata metadata) {
			_metadata = metadata;
		}

		private AttributeMetadata _metadata;
		public AttributeMetadata AttributeMetadata {
			get { return _metadata; }
			set { _metadata = value; }
		}
		/// <summary>
		/// Reads Name from the record set by the constructor or by the setter.
		/// </summary>
		public override string ToString() {
			return _metadata.Name;
		}
	}
}
