/*
 * Converts a FetchStatement between its object tree and FetchXML. ToString writes the fetch
 * element's paging, distinct and aggregate attributes. WriteEntity then writes the entity's
 * columns, orders, filter and link entities in that order, recursing into each link entity, and
 * WriteFilter recurses into nested filters. FromXml parses with XmlDocument, reads the root
 * attributes and the first entity child, and ReadEntity and ReadFilter rebuild the same tree. Both
 * directions map operators through OperatorNames by the enum's numeric value.
 */
using System;
using System.Text;
using System.Xml;

namespace ralviro.CRM.Fetch
{
    /// <summary>
    /// A fetch query. ToString gives its FetchXML on one line, FromXml reads FetchXML back.
    /// </summary>
    public class FetchStatement
    {
        /// <summary>
        /// The FetchXML operator names, indexed by FetchConditionOperator.
        /// </summary>
        private static readonly string[] OperatorNames = {
            "eq", "ne", "gt", "ge", "lt", "le", "like", "not-like", "in", "not-in", "between", "not-between",
            "null", "not-null", "yesterday", "today", "tomorrow", "last-seven-days", "next-seven-days",
            "last-week", "next-week", "last-month", "this-month", "next-month", "on", "on-or-before",
            "on-or-after", "last-year", "this-year", "next-year", "last-x-hours", "next-x-hours",
            "last-x-days", "next-x-days", "last-x-weeks", "next-x-weeks", "last-x-months", "next-x-months",
            "last-x-years", "next-x-years", "eq-userid", "ne-userid", "eq-businessid", "ne-businessid" };

        private bool _aggregate;
        private bool _distinct;
        private FetchEntity _entity;
        private int _pageCount;
        /// <summary>
        /// Pages count from 1; the page number is written only when PageCount is above 0.
        /// </summary>
        private int _pageNumber = 1;
        /// <summary>
        /// The cookie is written whenever it is non-empty, even when PageCount turns paging off.
        /// </summary>
        private string _pagingCookie;

        public bool Aggregate
        {
            get { return _aggregate; }
            set { _aggregate = value; }
        }

        public bool Distinct
        {
            get { return _distinct; }
            set { _distinct = value; }
        }

        public FetchEntity Entity
        {
            get { return _entity; }
            set { _entity = value; }
        }

        /// <summary>
        /// Records per page; 0 or less means no paging.
        /// </summary>
        public int PageCount
        {
            get { return _pageCount; }
            set { _pageCount = value; }
        }

        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        public string PagingCookie
        {
            get { return _pagingCookie; }
            set { _pagingCookie = value; }
        }

        /// <summary>
        /// With only PageCount 50 and Distinct set, the result is &lt;fetch mapping="logical"
        /// count="50" page="1" distinct="true" /&gt;. The root attributes come before the entity
        /// child, as XmlWriter requires.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without the declaration the string starts at the fetch element, and the default
            // settings add no indentation or line breaks.
            settings.OmitXmlDeclaration = true;
            // Disposing the writer at the end of the using block flushes it, so sb is read only
            // after that point. The writer escapes characters such as < in a paging cookie.
            using (XmlWriter w = XmlWriter.Create(sb, settings))
            {
                w.WriteStartElement("fetch");
                w.WriteAttributeString("mapping", "logical");
                if (_pageCount > 0)
                {
                    w.WriteAttributeString("count", _pageCount.ToString());
                    w.WriteAttributeString("page", _pageNumber.ToString());
                }
                if (!string.IsNullOrEmpty(_pagingCookie))
                    w.WriteAttributeString("paging-cookie", _pagingCookie);
                if (_distinct)
                    w.WriteAttributeString("distinct", "true");
                if (_aggregate)
                    w.WriteAttributeString("aggregate", "true");
                if (_entity != null)
                    WriteEntity(w, "entity", _entity);
                w.WriteEndElement();
            }
            return sb.ToString();
        }

        private static void WriteEntity(XmlWriter w, string elementName, FetchEntityBase entity)
        {
            w.WriteStartElement(elementName);
            w.WriteAttributeString("name", entity.EntityName);
            // Only link entities carry from, to, alias and link-type; the root entity, written as
            // "entity", gets just its name.
            FetchLinkEntity link = entity as FetchLinkEntity;
            if (link != null)
            {
                // From and To are always written for a link entity, while alias and link-type are
                // left out when they are empty or Default.
                w.WriteAttributeString("from", link.From);
                w.WriteAttributeString("to", link.To);
                if (!string.IsNullOrEmpty(link.Alias))
                    w.WriteAttributeString("alias", link.Alias);
                if (link.LinkType != FetchLinkType.Default)
                    w.WriteAttributeString("link-type", link.LinkType.ToString().ToLower());
            }

            FetchColumnSet columns = entity.Columns;
            if (columns != null)
            {
                // AllColumns takes precedence and the named columns are then skipped. A set that
                // is not AllColumns and has no names writes no attribute element.
                if (columns.AllColumns)
                {
                    w.WriteStartElement("all-attributes");
                    w.WriteEndElement();
                }
                else
                {
                    foreach (string column in columns.Columns)
                    {
                        w.WriteStartElement("attribute");
                        w.WriteAttributeString("name", column);
                        // For example, Columns("accountid") with Count and Alias "total" gives
                        // <attribute name="accountid" aggregate="count" alias="total" />.
                        if (columns.Aggregate == FetchAggregate.Count)
                        {
                            w.WriteAttributeString("aggregate", "count");
                            w.WriteAttributeString("alias", columns.Alias);
                        }
                        w.WriteEndElement();
                        // A count is taken once, on the first column.
                        if (columns.Aggregate == FetchAggregate.Count)
                            break;
                    }
                }
            }

            foreach (FetchOrder order in entity.Orders)
            {
                w.WriteStartElement("order");
                w.WriteAttributeString("attribute", order.Attribute);
                // Descending is always explicit, so a default FetchOrder writes
                // descending="false".
                w.WriteAttributeString("descending", order.Descending ? "true" : "false");
                w.WriteEndElement();
            }

            if (entity.Filter != null)
                WriteFilter(w, entity.Filter);

            foreach (FetchLinkEntity linkEntity in entity.LinkEntities)
                WriteEntity(w, "link-entity", linkEntity);

            w.WriteEndElement();
        }

        private static void WriteFilter(XmlWriter w, FetchFilter filter)
        {
            w.WriteStartElement("filter");
            w.WriteAttributeString("type", filter.FilterType == FetchFilterType.Or ? "or" : "and");
            foreach (FetchCondition condition in filter.Conditions)
            {
                w.WriteStartElement("condition");
                w.WriteAttributeString("attribute", condition.Attribute);
                // The cast gives the enum's position, e.g. NotIn is 9 and indexes "not-in".
                w.WriteAttributeString("operator", OperatorNames[(int)condition.ConditionOperator]);
                // Each branch writes only one kind of output: the list branch writes only child
                // elements, and the default branch writes only the value attribute. Because the
                // two never mix, no attribute follows a child, as XmlWriter requires.
                switch (condition.ConditionOperator)
                {
                    case FetchConditionOperator.In:
                    case FetchConditionOperator.NotIn:
                    case FetchConditionOperator.Between:
                    case FetchConditionOperator.NotBetween:
                        // In with values 1 and 2 gives <value>1</value><value>2</value> inside the
                        // condition.
                        foreach (object value in condition.Values)
                            w.WriteElementString("value", value.ToString());
                        break;
                    default:
                        // Values past the first are dropped here, and an operator such as Null
                        // with no values writes no value attribute.
                        if (condition.Values.Count > 0)
                            w.WriteAttributeString("value", condition.Values[0].ToString());
                        break;
                }
                w.WriteEndElement();
            }
            // Nested filters follow the conditions, each written as a complete filter element.
            foreach (FetchFilter nested in filter.Filters)
                WriteFilter(w, nested);
            w.WriteEndElement();
        }

        /// <summary>
        /// Throws on malformed XML, on a root element other than fetch and on an unknown operator.
        /// </summary>
        public static FetchStatement FromXml(string fetchXml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(fetchXml);
            XmlElement fetch = doc.DocumentElement;
            // The check uses the qualified name, so a prefixed root such as x:fetch is refused.
            if (fetch.Name != "fetch")
                throw new FormatException("The root element must be <fetch>, not <" + fetch.Name + ">.");

            FetchStatement statement = new FetchStatement();
            if (fetch.HasAttribute("count"))
                statement.PageCount = int.Parse(fetch.GetAttribute("count"));
            if (fetch.HasAttribute("page"))
                statement.PageNumber = int.Parse(fetch.GetAttribute("page"));
            if (fetch.HasAttribute("paging-cookie"))
                statement.PagingCookie = fetch.GetAttribute("paging-cookie");
            // GetAttribute gives an empty string for a missing attribute, so only the exact text
            // "true" sets Distinct or Aggregate; "True" or "1" leave them false.
            statement.Distinct = fetch.GetAttribute("distinct") == "true";
            statement.Aggregate = fetch.GetAttribute("aggregate") == "true";

            // Only the first entity child is read; any further entity elements are ignored.
            XmlElement entity = fetch["entity"];
            if (entity != null)
            {
                statement.Entity = new FetchEntity(entity.GetAttribute("name"));
                ReadEntity(entity, statement.Entity);
            }
            return statement;
        }

        private static void ReadEntity(XmlElement element, FetchEntityBase entity)
        {
            // ChildNodes also yields text, whitespace and comment nodes, which are skipped.
            // Elements with other names fall through the switch and are ignored.
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                    continue;
                switch (child.Name)
                {
                    case "all-attributes":
                        // Columns is created only on the first all-attributes or attribute
                        // element. An entity without either keeps a null Columns, matching how
                        // ToString writes it.
                        if (entity.Columns == null)
                            entity.Columns = new FetchColumnSet();
                        entity.Columns.AllColumns = true;
                        break;
                    case "attribute":
                        if (entity.Columns == null)
                            entity.Columns = new FetchColumnSet();
                        entity.Columns.Columns.Add(child.GetAttribute("name"));
                        // One attribute with aggregate="count" turns the whole set to Count. So
                        // reading attributes a and b, where b holds the count, writes back a alone
                        // as the count column.
                        if (child.GetAttribute("aggregate") == "count")
                        {
                            entity.Columns.Aggregate = FetchAggregate.Count;
                            entity.Columns.Alias = child.GetAttribute("alias");
                        }
                        break;
                    case "order":
                        FetchOrder order = new FetchOrder(child.GetAttribute("attribute"));
                        order.Descending = child.GetAttribute("descending") == "true";
                        entity.Orders.Add(order);
                        break;
                    case "filter":
                        // Each filter element replaces the one before it, so the last one read is
                        // kept.
                        entity.Filter = ReadFilter(child);
                        break;
                    case "link-entity":
                        FetchLinkEntity link = new FetchLinkEntity(child.GetAttribute("name"));
                        link.From = child.GetAttribute("from");
                        link.To = child.GetAttribute("to");
                        if (child.HasAttribute("alias"))
                            link.Alias = child.GetAttribute("alias");
                        if (child.HasAttribute("link-type"))
                            link.LinkType = (FetchLinkType)Enum.Parse(typeof(FetchLinkType), child.GetAttribute("link-type"), true);
                        // The link's own children, including deeper link entities, are read before
                        // the link is added to its parent.
                        ReadEntity(child, link);
                        entity.LinkEntities.Add(link);
                        break;
                }
            }
        }

        private static FetchFilter ReadFilter(XmlElement element)
        {
            FetchFilter filter = new FetchFilter(element.GetAttribute("type") == "or" ? FetchFilterType.Or : FetchFilterType.And);
            foreach (XmlNode node in element.ChildNodes)
            {
                XmlElement child = node as XmlElement;
                if (child == null)
                    continue;
                if (child.Name == "filter")
                {
                    filter.Filters.Add(ReadFilter(child));
                }
                else if (child.Name == "condition")
                {
                    FetchCondition condition = new FetchCondition(child.GetAttribute("attribute"));
                    // Array.IndexOf matches the name exactly, case included. The index is the enum
                    // value because OperatorNames follows the enum's order, e.g. "ge" is 3,
                    // GreaterEqual.
                    int index = Array.IndexOf(OperatorNames, child.GetAttribute("operator"));
                    if (index < 0)
                        throw new FormatException("Unknown condition operator \"" + child.GetAttribute("operator") + "\".");
                    condition.ConditionOperator = (FetchConditionOperator)index;
                    // The value attribute, when present, goes first, followed by each direct value
                    // child in document order; all stay strings.
                    if (child.HasAttribute("value"))
                        condition.Values.Add(child.GetAttribute("value"));
                    foreach (XmlNode value in child.SelectNodes("value"))
                        condition.Values.Add(value.InnerText);
                    filter.Conditions.Add(condition);
                }
            }
            return filter;
        }
    }
}
