/*
 * Declares a SOAP client for the CRM service's Fetch operation, together with serializable types
 * shared with that service. Fetch sends fetch markup and returns the service's answer as one
 * string. ColumnSet can also render its attributes as fetch markup for splicing into a query.
 */
using System.Diagnostics;
using System.Text;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace FetchXmlWizard.LocalCrmService3
{
    /// <summary>
    /// Proxy of the CRM 3.0 web service (crmservice.asmx), document/literal; the caller sets Url
    /// and Credentials.
    /// </summary>
    [DebuggerStepThrough]
    [WebServiceBinding(Name = "CrmServiceSoap", Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class CrmService : SoapHttpClientProtocol
    {
        /// <summary>
        /// Wrapped document/literal: the fetchXml argument travels inside a request element named
        /// after the operation, in the given namespace.
        /// </summary>
        [SoapDocumentMethod("http://schemas.microsoft.com/crm/2006/WebServices/Fetch", RequestNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", ResponseNamespace = "http://schemas.microsoft.com/crm/2006/WebServices", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Fetch(string fetchXml)
        {
            // Invoke returns the return value followed by any out values, so the first entry is
            // the answer string.
            object[] results = Invoke("Fetch", new object[] { fetchXml });
            return (string)results[0];
        }
    }

    /// <summary>
    /// XmlSerializer writes enum members by name, so the names must match the service's, while
    /// member order does not affect the XML.
    /// </summary>
    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum ConditionOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterEqual,
        LessEqual,
        Like,
        NotLike,
        In,
        NotIn,
        Between,
        NotBetween,
        Null,
        NotNull,
        Yesterday,
        Today,
        Tomorrow,
        Last7Days,
        Next7Days,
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
        NotEqualBusinessId
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public enum JoinOperator
    {
        Inner,
        LeftOuter,
        Natural
    }

    [XmlType(Namespace = "http://schemas.microsoft.com/crm/2006/WebServices")]
    public partial class ColumnSet
    {
        /// <summary>
        /// Each name is written as its own Attribute element inside the array element.
        /// </summary>
        [XmlArrayItem("Attribute", IsNullable = false)]
        public string[] Attributes;

        /// <summary>
        /// The columns as fetch markup, one attribute element each, as FetchService.Retrieve
        /// inserts them into its query.
        /// </summary>
        public override string ToString()
        {
            // Escape replaces XML special characters, for example a&b becomes a&amp;b; a null
            // Attributes array gives an empty string.
            StringBuilder sb = new StringBuilder();
            if (Attributes != null)
                foreach (string attribute in Attributes)
                    sb.AppendFormat("<attribute name=\"{0}\" />", System.Security.SecurityElement.Escape(attribute));
            return sb.ToString();
        }
    }
}
