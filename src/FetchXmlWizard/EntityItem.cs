/*
 * Wraps entity metadata for a list, fixing its display text once at construction: "Name -
 * DisplayName", or the Name alone when there is no display name.
 */
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard {
  class EntityItem {
    private EntityMetadata _entityMetadata;
    private string _displayName;

    public EntityItem(EntityMetadata entityMetadata) {
			_entityMetadata = entityMetadata;
			// A null display name and an empty one both fall back to the bare Name.
			if (string.IsNullOrEmpty(_entityMetadata.DisplayName)) {
        _displayName = _entityMetadata.Name;
      }
      else {
        _displayName = string.Format("{0} - {1}", _entityMetadata.Name, _entityMetadata.DisplayName);
      }
    }

    public override string ToString() {
      return _displayName;
    }

    public EntityMetadata EntityMetadata {
      get { return _entityMetadata; }
    }

  }
}
