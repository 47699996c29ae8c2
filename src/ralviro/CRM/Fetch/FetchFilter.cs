/*
 * Models a filter tree: each FetchFilter joins its conditions and nested filters with And or Or,
 * and each FetchCondition tests one attribute with an operator and a list of values.
 * FetchStatement turns an operator into its FetchXML name by the enum's numeric value, so the
 * order of FetchConditionOperator is part of the format.
 */
using System.Collections;

namespace ralviro.CRM.Fetch
{
    public enum FetchFilterType
    {
        /// <summary>
        /// Reading maps any filter type other than "or", including a missing one, to And.
        /// </summary>
        And,
        Or
    }

    /// <summary>
    /// The condition operators in the order of FetchStatement's operator names.
    /// </summary>
    public enum FetchConditionOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterEqual,
        LessThan,
        LessEqual,
        Like,
        NotLike,
        /// <summary>
        /// In, NotIn, Between and NotBetween write every value as a value child element; every
        /// other operator writes at most the first value, as an attribute.
        /// </summary>
        In,
        NotIn,
        Between,
        NotBetween,
        Null,
        NotNull,
        Yesterday,
        Today,
        Tomorrow,
        LastSevenDays,
        NextSevenDays,
        LastWeek,
        NextWeek,
        LastMonth,
        ThisMonth,
        NextMonth,
        On,
        OnOrBefore,
        OnOrAfter,
        LastYear,
        ThisYear,
        NextYear,
        /// <summary>
        /// The X operators take a count as their single value, for example LastXDays with 3.
        /// </summary>
        LastXHours,
        NextXHours,
        LastXDays,
        NextXDays,
        LastXWeeks,
        NextXWeeks,
        LastXMonths,
        NextXMonths,
        LastXYears,
        NextXYears,
        EqualUserId,
        NotEqualUserId,
        EqualBusinessId,
        /// <summary>
        /// A member added or moved here without the same change to OperatorNames gets the wrong
        /// name, or an index past the end of that array.
        /// </summary>
        NotEqualBusinessId
    }

    public class FetchFilter
    {
        private FetchFilterType _filterType;
        private FetchConditionCollection _conditions = new FetchConditionCollection();
        private FetchFilterCollection _filters = new FetchFilterCollection();

        public FetchFilter(FetchFilterType filterType)
        {
            _filterType = filterType;
        }

        public FetchFilterType FilterType
        {
            get { return _filterType; }
            set { _filterType = value; }
        }

        public FetchConditionCollection Conditions
        {
            get { return _conditions; }
        }

        public FetchFilterCollection Filters
        {
            get { return _filters; }
        }
    }

    public class FetchFilterCollection : FetchCollection<FetchFilter>
    {
    }

    public class FetchCondition
    {
        private string _attribute;
        private FetchConditionOperator _conditionOperator = FetchConditionOperator.Equal;
        /// <summary>
        /// Values are written with ToString and read back as strings, so an int 5 comes back as
        /// "5".
        /// </summary>
        private ArrayList _values = new ArrayList();

        public FetchCondition(string attribute)
        {
            _attribute = attribute;
        }

        public string Attribute
        {
            get { return _attribute; }
            set { _attribute = value; }
        }

        public FetchConditionOperator ConditionOperator
        {
            get { return _conditionOperator; }
            set { _conditionOperator = value; }
        }

        public ArrayList Values
        {
            get { return _values; }
        }
    }

    public class FetchConditionCollection : FetchCollection<FetchCondition>
    {
    }
}
