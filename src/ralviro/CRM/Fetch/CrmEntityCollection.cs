/*
 * Parses a fetch result document into an array of records, each wrapping one result element. The
 * collection reads paging data from attributes on the root element. Each record reads values from
 * its child elements on demand, by name, through XPath, and returns null when the element or the
 * requested XML attribute is absent. GetAttributeDisplayValue prefers a formatted form of a value
 * over its raw text.
 */
using System.Xml;
using System.Collections;

namespace ralviro.CRM.Fetch
{
	public class CrmEntityCollection
	{
    private XmlDocument _resultXmlDoc;
    private CrmEntity[] _entities;
    
    public CrmEntityCollection(string responseXml)
		{
      _resultXmlDoc = new XmlDocument();
			// Malformed XML makes LoadXml throw, so construction fails rather than yielding an
			// empty collection.
			_resultXmlDoc.LoadXml(responseXml);

      // Only result elements directly under a root named resultset are taken; a root with any
      // other name yields zero records, not an error.
      XmlNodeList resultNodes = _resultXmlDoc.SelectNodes("resultset/result");
      _entities = new CrmEntity[resultNodes.Count];
      int entitiesCounter = 0;
			foreach (XmlNode resultNode in resultNodes) {
        _entities[entitiesCounter++] = new CrmEntity(resultNode);
			}
		}

    #region Public Properties

    public string PagingCookie {
      get { 
        // Read afresh from the root on every call; no paging-cookie attribute gives null.
        XmlAttribute pagingCookieAttribute = _resultXmlDoc.DocumentElement.Attributes["paging-cookie"];
        if (pagingCookieAttribute != null) {
          return pagingCookieAttribute.Value;
        }
        else {
          return null;
        }
      }
    }

    public bool MoreRecords {
      get { 
        XmlAttribute moreRecordsAttribute = _resultXmlDoc.DocumentElement.Attributes["morerecords"];
        // Only the exact text "1" counts as true, so "true" or a missing attribute both give
        // false.
        return moreRecordsAttribute != null && moreRecordsAttribute.Value == "1";
      }
    }

    public string Xml {
      get { return _resultXmlDoc.OuterXml; }
    }

    public int Count {
      get { return _entities.Length; }
    }
    
    public CrmEntity this[int index] {
      get { return _entities[index]; }
    }

    #endregion
 
    /// <summary>
    /// Lets foreach walk the records; the items come back typed as object, so foreach casts them to
    /// CrmEntity.
    /// </summary>
    public IEnumerator GetEnumerator()
		{
			return _entities.GetEnumerator();
		}

  }

  public class CrmEntity
  {
    private XmlNode _entityNode;
    /// <summary>
    /// Built on the first AttributeNames call and reused afterwards.
    /// </summary>
    private string[] _attributeNames;

    public CrmEntity(XmlNode entityNode) {
      _entityNode = entityNode;
    }

    #region Public Properties

    public string Xml {
      get { return _entityNode.OuterXml; }
    }

    public int AttributeCount {
      // Counts every child node, not only elements, so a comment inside a result would be counted
      // too.
      get { return _entityNode.ChildNodes.Count; }
    }

    public string[] AttributeNames {
      get {
        // The array is built once and the same instance is returned each time, so a caller that
        // changes it changes later results.
        if (_attributeNames == null) {
          _attributeNames = new string[AttributeCount];
          int attributeCounter = 0;
          foreach (XmlNode node in _entityNode.ChildNodes) {
            _attributeNames[attributeCounter++] = node.Name;
          }
        }
        return _attributeNames;
      }
    }

    public object this[string attributeName] {
      get { 
        // attributeName is evaluated as an XPath relative to the result element, and the first
        // match wins; InnerText includes the text of any nested elements.
        XmlNode node = _entityNode.SelectSingleNode(attributeName);
        if (node != null) {
          return node.InnerText;
        }
        else {
          return null;
        }
      }
    }

    public object this[string attributeName, string property] {
      get { 
        XmlNode node = _entityNode.SelectSingleNode(attributeName);
        if (node != null) {
          // property names an XML attribute on the value element; a missing element and a missing
          // attribute both give null.
          XmlAttribute attribute = node.Attributes[property];
          if (attribute != null) {
            return attribute.InnerText;
          }
          else {
            return null;
          }
        }
        else {
          return null;
        }
      }
    }
    #endregion

    public string GetAttributeDisplayValue(string attributeName) {
      XmlNode node = _entityNode.SelectSingleNode(attributeName);
      if (node != null) {
        XmlAttribute attribute;

        // options have value-attributes
        attribute = node.Attributes["name"];
        if (attribute != null) {
					return attribute.InnerText;
				}

        // some have formattedvalue: money, datetime
        attribute = node.Attributes["formattedvalue"];
        if (attribute != null) {
					return attribute.InnerText;
				}

        // some have time and date
        XmlAttribute attributeDate = node.Attributes["date"];
        XmlAttribute attributeTime = node.Attributes["time"];
        if (attributeDate != null && attributeTime != null) {
					return attributeDate.InnerText + " " + attributeTime.InnerText;
				}

				if (attributeDate != null) {
					return attributeDate.InnerText;
				}

				if (attributeTime != null) {
					return attributeTime.InnerText;
				}

        // all others just plain text
        return node.InnerText;
      }
      // Reached only when the result has no element of that name.
      return null;
    }
  }
}
