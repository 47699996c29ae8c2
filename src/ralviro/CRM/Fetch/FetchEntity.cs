/*
 * Models the entity side of a fetch query as a tree: a FetchEntity at the root and FetchLinkEntity
 * nodes joined beneath it through LinkEntities. Both share the name, column set, filter and order
 * list of FetchEntityBase. FetchLinkEntity adds the join attributes, an alias and a link type.
 * FetchColumnSet picks all attributes, named ones or a count. The classes only hold values and
 * check nothing; FetchStatement walks the tree recursively to write FetchXML and builds the same
 * tree when it reads FetchXML.
 */
using System.Collections.Specialized;

namespace ralviro.CRM.Fetch
{
    public enum FetchLinkType
    {
        /// <summary>
        /// Default leaves the link-type attribute out of the written XML. Every other member is
        /// written as its name in lower case, so Outer becomes "outer", and reading parses it back
        /// ignoring case.
        /// </summary>
        Default,
        Natural,
        Inner,
        Outer,
        All
    }

    public enum FetchAggregate
    {
        None,
        /// <summary>
        /// With Count, FetchStatement writes only the first named column, marked aggregate="count"
        /// and given the column set's Alias.
        /// </summary>
        Count
    }

    /// <summary>
    /// What an entity and a link entity have in common: the name, the columns and filter (both
    /// may be null), the orders and the nested link entities.
    /// </summary>
    public abstract class FetchEntityBase
    {
        private string _entityName;
        /// <summary>
        /// Columns and Filter start null, and while they stay null no attribute or filter elements
        /// are written for the entity.
        /// </summary>
        private FetchColumnSet _columns;
        private FetchFilter _filter;
        /// <summary>
        /// Orders and link entities exist from construction and have no setter, so they are never
        /// null and callers fill them with Add.
        /// </summary>
        private FetchOrderCollection _orders = new FetchOrderCollection();
        private FetchLinkEntityCollection _linkEntities = new FetchLinkEntityCollection();

        protected FetchEntityBase(string entityName)
        {
            _entityName = entityName;
        }

        public string EntityName
        {
            get { return _entityName; }
            set { _entityName = value; }
        }

        public FetchColumnSet Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public FetchFilter Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        public FetchOrderCollection Orders
        {
            get { return _orders; }
        }

        public FetchLinkEntityCollection LinkEntities
        {
            get { return _linkEntities; }
        }
    }

    public class FetchEntity : FetchEntityBase
    {
        public FetchEntity(string entityName)
            : base(entityName)
        {
        }
    }

    /// <summary>
    /// From names the attribute on the linked entity, To the attribute on the parent entity.
    /// </summary>
    public class FetchLinkEntity : FetchEntityBase
    {
        private string _from;
        private string _to;
        private string _alias;
        private FetchLinkType _linkType = FetchLinkType.Default;

        public FetchLinkEntity(string entityName)
            : base(entityName)
        {
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        public FetchLinkType LinkType
        {
            get { return _linkType; }
            set { _linkType = value; }
        }
    }

    public class FetchLinkEntityCollection : FetchCollection<FetchLinkEntity>
    {
    }

    /// <summary>
    /// The attributes to return: all of them, the named ones, or with Aggregate Count the number
    /// of records under Alias.
    /// </summary>
    public class FetchColumnSet
    {
        /// <summary>
        /// When true, all-attributes is written and the named Columns are not written at all.
        /// </summary>
        private bool _allColumns;
        private StringCollection _columns = new StringCollection();
        private FetchAggregate _aggregate = FetchAggregate.None;
        private string _alias;

        /// <summary>
        /// Each argument is appended in order, so new FetchColumnSet() starts with an empty list
        /// and new FetchColumnSet("name", "accountid") starts with two names.
        /// </summary>
        public FetchColumnSet(params string[] columns)
        {
            _columns.AddRange(columns);
        }

        public bool AllColumns
        {
            get { return _allColumns; }
            set { _allColumns = value; }
        }

        public StringCollection Columns
        {
            get { return _columns; }
            set { _columns = value; }
        }

        public FetchAggregate Aggregate
        {
            get { return _aggregate; }
            set { _aggregate = value; }
        }

        public string Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        /// StringCollection compares the strings exactly, case included, so "Name" does not match
        /// "name".
        /// </summary>
        public bool Contains(string column)
        {
            return _columns.Contains(column);
        }
    }

    public class FetchOrder
    {
        private string _attribute;
        /// <summary>
        /// False means ascending, and descending is always written out as "true" or "false".
        /// </summary>
        private bool _descending;

        public FetchOrder(string attribute)
        {
            _attribute = attribute;
        }

        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        public bool Descending
        {
            get { return _descending; }
            set { _descending = value; }
        }
    }

    public class FetchOrderCollection : FetchCollection<FetchOrder>
    {
    }
}
