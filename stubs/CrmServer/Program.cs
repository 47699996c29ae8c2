// Stand-in for the CRM 3.0 server that the FetchXML Wizard logs on to: the real server cannot be had
// here. It serves the two SOAP endpoints the wizard calls (crmservice.asmx: Fetch, and
// metadataservice.asmx: RetrieveMetadata, RetrieveEntityMetadata) with HTTP Basic logon, and really
// evaluates each FetchXML query on the records of crmdata.xml. It answers nothing else.
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CrmServer
{
    class CrmFault : Exception
    {
        public CrmFault(string message) : base(message) { }
    }

    static class Program
    {
        static readonly XNamespace Ns = "http://schemas.microsoft.com/crm/2006/WebServices";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        static XElement _data;

        static void Main(string[] args)
        {
            _data = XElement.Load(Path.Combine(AppContext.BaseDirectory, "crmdata.xml"));
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://localhost:5555/");
            listener.Start();
            Console.WriteLine("CRM stand-in listening on " + string.Join(", ", listener.Prefixes));
            while (true)
            {
                var context = listener.GetContext();
                Task.Run(() =>
                {
                    try { Handle(context); }
                    catch (Exception e) { Console.WriteLine(e); }
                    finally { context.Response.Close(); }
                });
            }
        }

        static void Handle(HttpListenerContext context)
        {
            // HTTP Basic logon, "DOMAIN\user:password"; every answer closes its connection.
            context.Response.KeepAlive = false;
            string authorization = context.Request.Headers["Authorization"] ?? "";
            string[] logon = authorization.StartsWith("Basic ")
                ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':', 2) : new string[0];
            XElement user = logon.Length < 2 ? null : _data.Elements("user").FirstOrDefault(u =>
                string.Equals((string)u.Attribute("domainname"), logon[0], StringComparison.OrdinalIgnoreCase)
                && (string)u.Attribute("password") == logon[1]);
            if (user == null)
            {
                context.Request.InputStream.CopyTo(Stream.Null);
                context.Response.StatusCode = 401;
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"CRM\"");
                return;
            }
            XElement systemUser = Records("systemuser").First(r => string.Equals((string)r.Attribute("domainname"), (string)user.Attribute("domainname"), StringComparison.OrdinalIgnoreCase));

            string path = context.Request.Url.AbsolutePath.ToLowerInvariant();
            XElement call = XDocument.Load(context.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
            XElement answer;
            try
            {
                if (path == "/mscrmservices/2006/crmservice.asmx" && call.Name == Ns + "Fetch")
                    answer = new XElement(Ns + "FetchResponse", new XElement(Ns + "FetchResult", Fetch(XElement.Parse((string)call.Element(Ns + "fetchXml")), systemUser)));
                else if (path == "/mscrmservices/2006/metadataservice.asmx" && call.Name == Ns + "RetrieveMetadata")
                    answer = new XElement(Ns + "RetrieveMetadataResponse", new XElement(Ns + "RetrieveMetadataResult",
                        new XElement(Ns + "Entities", _data.Elements("entity").Select(e => EntityMetadata(e, "EntityMetadata")))));
                else if (path == "/mscrmservices/2006/metadataservice.asmx" && call.Name == Ns + "RetrieveEntityMetadata")
                    answer = new XElement(Ns + "RetrieveEntityMetadataResponse", EntityMetadata(Entity((string)call.Element(Ns + "entityName")), "RetrieveEntityMetadataResult"));
                else
                {
                    context.Response.StatusCode = 404;
                    return;
                }
            }
            catch (Exception e) when (e is CrmFault || e is FormatException || e is System.Xml.XmlException)
            {
                context.Response.StatusCode = 500;
                // The detail carries only a description, while the real CRM service's fault detail
                // also gives an error code.
                answer = new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"),
                    new XElement("faultstring", e.Message),
                    new XElement("detail", new XElement("error", new XElement("description", e.Message))));
            }
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body", answer));
            byte[] body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        #region Metadata

        static XElement Entity(string name)
        {
            return _data.Elements("entity").FirstOrDefault(e => (string)e.Attribute("name") == name)
                ?? throw new CrmFault("The entity '" + name + "' does not exist.");
        }

        static XElement Attribute(XElement entity, string name)
        {
            return entity.Elements("attribute").FirstOrDefault(a => (string)a.Attribute("name") == name)
                ?? throw new CrmFault("The entity '" + entity.Attribute("name").Value + "' has no attribute '" + name + "'.");
        }

        static IEnumerable<XElement> Records(string entityName)
        {
            return _data.Element("records").Elements(entityName);
        }

        /// <summary>
        /// A relationship for each lookup: the entity holding it references the entity it names.
        /// </summary>
        static IEnumerable<XElement> Relationships(Func<XElement, XElement, bool> match)
        {
            foreach (var entity in _data.Elements("entity"))
                foreach (var lookup in entity.Elements("attribute").Where(a => a.Attribute("to") != null))
                    if (match(entity, lookup))
                        yield return new XElement(Ns + "RelationshipMetadata",
                            new XElement(Ns + "ReferencingEntity", entity.Attribute("name").Value),
                            new XElement(Ns + "ReferencingAttribute", lookup.Attribute("name").Value),
                            new XElement(Ns + "ReferencedEntity", lookup.Attribute("to").Value),
                            new XElement(Ns + "ReferencedAttribute", Entity(lookup.Attribute("to").Value).Attribute("key").Value));
        }

        /// <summary>
        /// The request's flags argument is never read: every entity comes back with its attributes
        /// and both relationship lists. The real MetadataService returns only the parts its
        /// MetadataFlags or EntityFlags argument asks for.
        /// </summary>
        static XElement EntityMetadata(XElement entity, string elementName)
        {
            string name = entity.Attribute("name").Value;
            return new XElement(Ns + elementName,
                new XElement(Ns + "Name", name),
                new XElement(Ns + "DisplayName", (string)entity.Attribute("display")),
                new XElement(Ns + "PrimaryKey", entity.Attribute("key").Value),
                new XElement(Ns + "ObjectTypeCode", entity.Attribute("otc").Value),
                new XElement(Ns + "Attributes", entity.Elements("attribute").Select(a => new XElement(Ns + "AttributeMetadata",
                    a.Attribute("type").Value == "Picklist" ? new XAttribute(Xsi + "type", "PicklistAttributeMetadata") : null,
                    new XElement(Ns + "Name", a.Attribute("name").Value),
                    a.Attribute("display") == null ? null : new XElement(Ns + "DisplayName", a.Attribute("display").Value),
                    a.Attribute("attributeof") == null ? null : new XElement(Ns + "AttributeOf", a.Attribute("attributeof").Value),
                    new XElement(Ns + "Type", a.Attribute("type").Value),
                    a.Attribute("type").Value != "Picklist" ? null : new XElement(Ns + "Options", a.Elements("option").Select(o =>
                        new XElement(Ns + "Option", new XElement(Ns + "OptionValue", o.Attribute("value").Value), new XElement(Ns + "Description", o.Value))))))),
                new XElement(Ns + "ReferencesFrom", Relationships((e, l) => e == entity)),
                new XElement(Ns + "ReferencesTo", Relationships((e, l) => l.Attribute("to").Value == name)));
        }

        #endregion

        #region Fetch

        /// <summary>
        /// One joined row: the record of each entity of the query by its prefix ("" for the main
        /// entity, the alias or name of a link entity); null where an outer link found none.
        /// </summary>
        class Row : Dictionary<string, XElement>
        {
            public Row() { }
            public Row(Row other) : base(other) { }
        }

        static string Fetch(XElement fetch, XElement user)
        {
            XElement entityElement = fetch.Element("entity") ?? throw new CrmFault("The fetch has no entity.");
            XElement entity = Entity((string)entityElement.Attribute("name"));
            var columns = new List<(string Prefix, XElement Entity, XElement Attribute, string Alias)>();
            var orders = new List<(string Prefix, XElement Attribute, bool Descending)>();
            XElement aggregate = entityElement.Elements("attribute").FirstOrDefault(a => (string)a.Attribute("aggregate") == "count");

            // Records are narrowed only by the query's filter, so in this stub every logged-on
            // user can fetch every record. The real CRM server also limits fetch results to the
            // records the caller's security roles allow.
            var rows = Records(entity.Attribute("name").Value)
                .Where(r => Matches(entityElement.Element("filter"), entity, r, user))
                .Select(r => new Row { [""] = r }).ToList();
            rows = Join(rows, entityElement, entity, "", columns, orders, user);

            IOrderedEnumerable<Row> sorted = rows.OrderBy(r => 0);
            foreach (var order in orders)
            {
                Func<Row, object> key = r => Typed(order.Attribute, r[order.Prefix]?.Attribute(order.Attribute.Attribute("name").Value)?.Value);
                sorted = order.Descending ? sorted.ThenByDescending(key, Comparer.Instance) : sorted.ThenBy(key, Comparer.Instance);
            }
            var results = sorted.Select(r => new XElement("result", columns.Select(c => Value(c, r)))).ToList();
            if ((string)fetch.Attribute("distinct") == "true")
                results = results.GroupBy(r => r.ToString()).Select(g => g.First()).ToList();

            var resultSet = new XElement("resultset", new XAttribute("morerecords", "0"));
            if (aggregate != null)
            {
                resultSet.Add(new XElement("result", new XElement((string)aggregate.Attribute("alias") ?? "count", results.Count)));
                return resultSet.ToString(SaveOptions.DisableFormatting);
            }

            int count = (int?)fetch.Attribute("count") ?? 0;
            if (count > 0)
            {
                int page = (int?)fetch.Attribute("page") ?? 1;
                resultSet.SetAttributeValue("morerecords", results.Count > page * count ? "1" : "0");
                if ((string)fetch.Attribute("distinct") != "true")
                    resultSet.SetAttributeValue("paging-cookie", new XElement("cookie", new XAttribute("page", page)).ToString());
                results = results.Skip((page - 1) * count).Take(count).ToList();
            }
            resultSet.Add(results);
            return resultSet.ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Collects the columns and orders of an entity element and joins its link entities to the
        /// rows: inner (also natural and the default) keeps rows with a match, outer keeps all.
        /// </summary>
        static List<Row> Join(List<Row> rows, XElement element, XElement entity, string prefix,
            List<(string, XElement, XElement, string)> columns, List<(string, XElement, bool)> orders, XElement user)
        {
            if (element.Element("all-attributes") != null)
                columns.AddRange(entity.Elements("attribute").Select(a => (prefix, entity, a, (string)null)));
            foreach (var attribute in element.Elements("attribute"))
                columns.Add((prefix, entity, Attribute(entity, (string)attribute.Attribute("name")), (string)attribute.Attribute("alias")));
            foreach (var order in element.Elements("order"))
                orders.Add((prefix, Attribute(entity, (string)order.Attribute("attribute")), (string)order.Attribute("descending") == "true"));

            foreach (var link in element.Elements("link-entity"))
            {
                XElement linked = Entity((string)link.Attribute("name"));
                string linkPrefix = (string)link.Attribute("alias") ?? linked.Attribute("name").Value;
                XElement from = Attribute(linked, (string)link.Attribute("from"));
                XElement to = Attribute(entity, (string)link.Attribute("to"));
                var candidates = Records(linked.Attribute("name").Value).Where(r => Matches(link.Element("filter"), linked, r, user)).ToList();
                var joined = new List<Row>();
                foreach (var row in rows)
                {
                    object parentValue = Typed(to, row[prefix]?.Attribute(to.Attribute("name").Value)?.Value);
                    var matches = candidates.Where(c => parentValue != null && Comparer.Instance.Compare(Typed(from, c.Attribute(from.Attribute("name").Value)?.Value), parentValue) == 0).ToList();
                    foreach (var match in matches)
                        joined.Add(new Row(row) { [linkPrefix] = match });
                    if (matches.Count == 0 && (string)link.Attribute("link-type") == "outer")
                        joined.Add(new Row(row) { [linkPrefix] = null });
                }
                rows = Join(joined, link, linked, linkPrefix, columns, orders, user);
            }
            return rows;
        }

        /// <summary>
        /// A column of a row as a result element: a link entity's columns are named prefix.name, a
        /// picklist gets its option's name, money a formatted value, a date its date and time.
        /// </summary>
        static XElement Value((string Prefix, XElement Entity, XElement Attribute, string Alias) column, Row row)
        {
            string name = column.Attribute.Attribute("name").Value;
            string value = row[column.Prefix]?.Attribute(name)?.Value;
            if (value == null)
                return null;
            string elementName = column.Alias ?? (column.Prefix.Length == 0 ? name : column.Prefix + "." + name);
            var result = new XElement(elementName, value);
            XElement option = column.Attribute.Elements("option").FirstOrDefault(o => (string)o.Attribute("value") == value);
            if (option != null)
                result.SetAttributeValue("name", option.Value);
            object typed = Typed(column.Attribute, value);
            if (column.Attribute.Attribute("type").Value == "Money")
                result.SetAttributeValue("formattedvalue", ((decimal)typed).ToString("N2", Inv));
            if (typed is DateTime date)
            {
                result.SetAttributeValue("date", date.ToString("d", Inv));
                result.SetAttributeValue("time", date.ToString("t", Inv));
            }
            return result;
        }

        #endregion

        #region Conditions

        /// <summary>
        /// A value as its attribute's type compares it: a number, a date, a guid or text.
        /// </summary>
        static object Typed(XElement attribute, string value)
        {
            if (value == null)
                return null;
            switch (attribute.Attribute("type").Value)
            {
                case "Integer": case "Decimal": case "Float": case "Money": case "Picklist": case "State": case "Status": case "Boolean":
                    return decimal.Parse(value, NumberStyles.Float, Inv);
                case "DateTime":
                    return DateTime.Parse(value, Inv);
                case "PrimaryKey": case "Lookup": case "Customer": case "Owner": case "UniqueIdentifier":
                    return Guid.Parse(value);
                default:
                    return value;
            }
        }

        class Comparer : IComparer<object>
        {
            public static readonly Comparer Instance = new Comparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return (x == null ? 0 : 1) - (y == null ? 0 : 1);
                if (x is string sx)
                    return string.Compare(sx, (string)y, StringComparison.OrdinalIgnoreCase);
                return ((IComparable)x).CompareTo(y);
            }
        }

        static bool Matches(XElement filter, XElement entity, XElement record, XElement user)
        {
            if (filter == null)
                return true;
            var results = filter.Elements("condition").Select(c => ConditionMatches(c, entity, record, user))
                .Concat(filter.Elements("filter").Select(f => Matches(f, entity, record, user))).ToList();
            return (string)filter.Attribute("type") == "or" ? results.Count == 0 || results.Contains(true) : !results.Contains(false);
        }

        static bool ConditionMatches(XElement condition, XElement entity, XElement record, XElement user)
        {
            XElement attribute = Attribute(entity, (string)condition.Attribute("attribute"));
            object x = Typed(attribute, record.Attribute(attribute.Attribute("name").Value)?.Value);
            string op = (string)condition.Attribute("operator");
            var values = condition.Elements("value").Select(v => v.Value).ToList();
            if (condition.Attribute("value") != null)
                values.Insert(0, condition.Attribute("value").Value);

            if (op == "null")
                return x == null;
            if (op == "not-null")
                return x != null;
            if (x == null)
                return false;
            switch (op)
            {
                case "eq-userid": return x.Equals(Typed(attribute, (string)user.Attribute("systemuserid")));
                case "ne-userid": return !x.Equals(Typed(attribute, (string)user.Attribute("systemuserid")));
                case "eq-businessid": return x.Equals(Typed(attribute, (string)user.Attribute("businessunitid")));
                case "ne-businessid": return !x.Equals(Typed(attribute, (string)user.Attribute("businessunitid")));
                case "in": return values.Any(v => Comparer.Instance.Compare(x, Typed(attribute, v)) == 0);
                case "not-in": return !values.Any(v => Comparer.Instance.Compare(x, Typed(attribute, v)) == 0);
                case "like": return Like(x, values[0]);
                case "not-like": return !Like(x, values[0]);
            }
            if (op == "between" || op == "not-between")
            {
                bool between = Comparer.Instance.Compare(x, Typed(attribute, values[0])) >= 0 && Comparer.Instance.Compare(x, Typed(attribute, values[1])) <= 0;
                return between == (op == "between");
            }
            int? c = values.Count > 0 && !op.Contains("-x-") ? Comparer.Instance.Compare(x, Typed(attribute, values[0])) : null;
            switch (op)
            {
                case "eq": return c == 0;
                case "ne": return c != 0;
                case "gt": return c > 0;
                case "ge": return c >= 0;
                case "lt": return c < 0;
                case "le": return c <= 0;
            }
            return DateMatches(op, x as DateTime? ?? throw new CrmFault("The operator '" + op + "' needs a date attribute."), values);
        }

        static bool Like(object x, string pattern)
        {
            // Only % and _ act as wildcards here, and Regex.Escape makes [ match itself. The real
            // server passes like patterns to SQL Server, where a bracketed character set is also a
            // wildcard.
            string regex = "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
            return Regex.IsMatch(x.ToString(), regex, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        static bool DateMatches(string op, DateTime d, List<string> values)
        {
            DateTime now = DateTime.Now, today = now.Date;
            DateTime week = today.AddDays(-(int)today.DayOfWeek), month = new DateTime(today.Year, today.Month, 1);
            Func<DateTime, DateTime, bool> within = (start, end) => d >= start && d < end;
            int n = op.Contains("-x-") ? int.Parse(values[0], Inv) : 0;
            switch (op)
            {
                case "yesterday": return within(today.AddDays(-1), today);
                case "today": return within(today, today.AddDays(1));
                case "tomorrow": return within(today.AddDays(1), today.AddDays(2));
                case "last-seven-days": return within(today.AddDays(-7), now);
                case "next-seven-days": return within(now, today.AddDays(8));
                case "last-week": return within(week.AddDays(-7), week);
                case "next-week": return within(week.AddDays(7), week.AddDays(14));
                case "last-month": return within(month.AddMonths(-1), month);
                case "this-month": return within(month, month.AddMonths(1));
                case "next-month": return within(month.AddMonths(1), month.AddMonths(2));
                case "on": return d.Date == DateTime.Parse(values[0], Inv).Date;
                case "on-or-before": return d.Date <= DateTime.Parse(values[0], Inv).Date;
                case "on-or-after": return d.Date >= DateTime.Parse(values[0], Inv).Date;
                case "last-year": return d.Year == today.Year - 1;
                case "this-year": return d.Year == today.Year;
                case "next-year": return d.Year == today.Year + 1;
                case "last-x-hours": return within(now.AddHours(-n), now);
                case "next-x-hours": return within(now, now.AddHours(n));
                case "last-x-days": return within(today.AddDays(-n), now);
                case "next-x-days": return within(now, today.AddDays(n + 1));
                case "last-x-weeks": return within(today.AddDays(-7 * n), now);
                case "next-x-weeks": return within(now, today.AddDays(7 * n + 1));
                case "last-x-months": return within(today.AddMonths(-n), now);
                case "next-x-months": return within(now, today.AddMonths(n).AddDays(1));
                case "last-x-years": return within(today.AddYears(-n), now);
                case "next-x-years": return within(now, today.AddYears(n).AddDays(1));
            }
            throw new CrmFault("The condition operator '" + op + "' is not valid.");
        }

        #endregion
    }
}
