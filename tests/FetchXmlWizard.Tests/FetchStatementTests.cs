/*
 * Checks the FetchStatement object model in three directions: writing FetchXML with ToString,
 * reading it back with FromXml, and producing QueryExpression source in C# and VB. FullStatement
 * builds one statement that holds each kind of child, and both the round-trip test and the
 * converter test use it. The converter test then adds a link order, a link filter and a condition
 * whose operator is not a defined enum value. The round trips require FromXml followed by ToString
 * to reproduce the exact text, so the writer and the parser must agree on attribute order and
 * escaping.
 */
using System;
using System.Xml;
using ralviro.CRM.Fetch;
using Xunit;

namespace FetchXmlWizard.Tests
{
    public class FetchStatementTests
    {
        /// <summary>
        /// A statement holding every kind of child: the main entity with columns, an order, an
        /// AND filter (one value, a list of values, no value) with a nested OR filter, and an
        /// outer link entity with alias and all attributes.
        /// </summary>
        public static FetchStatement FullStatement()
        {
            // Each call returns a new instance, so the converter test can add to it without
            // affecting the other tests.
            FetchStatement statement = new FetchStatement();
            // PageCount, PageNumber and Distinct become the count, page and distinct attributes,
            // written in that order after mapping.
            statement.PageCount = 50;
            statement.PageNumber = 2;
            statement.Distinct = true;
            statement.Entity = new FetchEntity("account");
            statement.Entity.Columns = new FetchColumnSet("name", "revenue");
            FetchOrder order = new FetchOrder("name");
            order.Descending = true;
            statement.Entity.Orders.Add(order);

            // The three conditions cover the three value shapes. One value is written as a value
            // attribute, several values as value child elements, and no value as the operator
            // alone.
            FetchFilter filter = new FetchFilter(FetchFilterType.And);
            FetchCondition like = new FetchCondition("name");
            like.ConditionOperator = FetchConditionOperator.Like;
            // The ampersand must come out escaped as &amp; in the written XML, as the assertion on
            // the and filter expects.
            like.Values.Add("A&B%");
            FetchCondition inList = new FetchCondition("statecode");
            inList.ConditionOperator = FetchConditionOperator.In;
            inList.Values.Add("0");
            inList.Values.Add("1");
            FetchCondition userId = new FetchCondition("ownerid");
            // EqualUserId is written as operator="eq-userid" with no value attribute or value
            // elements.
            userId.ConditionOperator = FetchConditionOperator.EqualUserId;
            filter.Conditions.Add(like);
            filter.Conditions.Add(inList);
            filter.Conditions.Add(userId);
            FetchFilter nested = new FetchFilter(FetchFilterType.Or);
            FetchCondition greater = new FetchCondition("revenue");
            greater.ConditionOperator = FetchConditionOperator.GreaterThan;
            greater.Values.Add("1000");
            nested.Conditions.Add(greater);
            // In the written XML the nested filter follows the parent's conditions, inside the
            // parent's filter element.
            filter.Filters.Add(nested);
            statement.Entity.Filter = filter;

            // The converters map From to LinkToAttributeName and To to LinkFromAttributeName, so
            // parentcustomerid and accountid trade places in the generated code.
            FetchLinkEntity link = new FetchLinkEntity("contact");
            link.From = "parentcustomerid";
            link.To = "accountid";
            link.Alias = "c";
            link.LinkType = FetchLinkType.Outer;
            link.Columns = new FetchColumnSet();
            // With AllColumns set, a single all-attributes element is written instead of attribute
            // elements.
            link.Columns.AllColumns = true;
            statement.Entity.LinkEntities.Add(link);
            return statement;
        }

        [Fact]
        public void StatementWritesFetchXmlAndParsesBack()
        {
            string xml = FullStatement().ToString();

            Assert.StartsWith("<fetch mapping=\"logical\" count=\"50\" page=\"2\" distinct=\"true\"><entity name=\"account\"><attribute name=\"name\" /><attribute name=\"revenue\" />", xml);
            Assert.Contains("<order attribute=\"name\" descending=\"true\" />", xml);
            Assert.Contains("<filter type=\"and\"><condition attribute=\"name\" operator=\"like\" value=\"A&amp;B%\" />", xml);
            Assert.Contains("<condition attribute=\"statecode\" operator=\"in\"><value>0</value><value>1</value></condition>", xml);
            Assert.Contains("<condition attribute=\"ownerid\" operator=\"eq-userid\" /><filter type=\"or\"><condition attribute=\"revenue\" operator=\"gt\" value=\"1000\" /></filter></filter>", xml);
            Assert.Contains("<link-entity name=\"contact\" from=\"parentcustomerid\" to=\"accountid\" alias=\"c\" link-type=\"outer\"><all-attributes /></link-entity>", xml);
            // Parsing the written text and writing it again must give the same string, so any
            // writer change must be matched in FromXml.
            Assert.Equal(xml, FetchStatement.FromXml(xml).ToString());

            FetchStatement count = new FetchStatement();
            count.Aggregate = true;
            // The paging cookie is itself XML. It is written as an attribute value, so its quotes
            // and angle brackets are escaped, and the round trip below checks that they are
            // unescaped again.
            count.PagingCookie = "<cookie page=\"1\" />";
            count.Entity = new FetchEntity("account");
            count.Entity.Columns = new FetchColumnSet("accountid", "name");
            // The expected output has one attribute element, accountid, which carries
            // aggregate="count" and alias="total"; name does not appear.
            count.Entity.Columns.Aggregate = FetchAggregate.Count;
            count.Entity.Columns.Alias = "total";
            xml = count.ToString();
            Assert.Equal("<fetch mapping=\"logical\" paging-cookie=\"&lt;cookie page=&quot;1&quot; /&gt;\" aggregate=\"true\"><entity name=\"account\"><attribute name=\"accountid\" aggregate=\"count\" alias=\"total\" /></entity></fetch>", xml);
            Assert.Equal(xml, FetchStatement.FromXml(xml).ToString());
        }

        [Fact]
        public void FromXmlThrowsOnMalformedXmlAndUnknownOperator()
        {
            // The unclosed entity element makes FromXml throw XmlException. An operator name
            // FromXml doesn't know throws FormatException instead, with that name in the message.
            Assert.Throws<XmlException>(() => FetchStatement.FromXml("<fetch><entity name=\"account\"></fetch>"));
            Exception e = Assert.Throws<FormatException>(() => FetchStatement.FromXml("<fetch><entity name=\"account\"><filter><condition attribute=\"name\" operator=\"sounds-like\" value=\"x\" /></filter></entity></fetch>"));
            Assert.Contains("sounds-like", e.Message);
        }

        [Fact]
        public void ConvertersWriteEveryPartInCSharpAndVB()
        {
            FetchStatement statement = FullStatement();
            // LinkEntities[0] is the outer contact link from FullStatement, so these additions
            // exercise the converters' notes for link orders and link criteria.
            statement.Entity.LinkEntities[0].Orders.Add(new FetchOrder("fullname"));
            statement.Entity.LinkEntities[0].Filter = new FetchFilter(FetchFilterType.And);
            FetchCondition undefined = new FetchCondition("fullname");
            // 99 is not a defined FetchConditionOperator member. The converters write a comment
            // naming it instead of an operator assignment.
            undefined.ConditionOperator = (FetchConditionOperator)99;
            // The backslash and quotes test escaping: C# output doubles the backslash and escapes
            // each quote with a backslash, while VB keeps the backslash and doubles each quote.
            // The DateTime value is written as quoted sortable ISO 8601 text.
            undefined.Values.Add("CONTOSO\\admin say \"hi\"");
            undefined.Values.Add(new DateTime(2008, 3, 5, 14, 30, 0));
            statement.Entity.Filter.Filters[0].Conditions.Add(undefined);

            string cs = new QueryExpressionToCSharp(statement).Convert();
            string vb = new QueryExpressionToVB(statement).Convert();

            // Conditions are numbered in the order they were added, condition1 to condition3, and
            // the nested filter becomes filter1. For the link's alias, columns and sort order, the
            // converter writes notes instead of code, and the Outer link type becomes
            // JoinOperator.LeftOuter.
            foreach (string line in new[] {
                "QueryExpression query = new QueryExpression();", "query.Distinct = true;", "query.PageInfo.Count = 50;",
                "query.EntityName = \"account\";", "columns.Attributes = new string[] { \"name\", \"revenue\" };",
                "query.Criteria.FilterOperator = LogicalOperator.And;", "condition1.Operator = ConditionOperator.Like;",
                "condition2.Values = new object[] { \"0\", \"1\" };", "condition3.Operator = ConditionOperator.EqualUserId;",
                "FilterExpression filter1 = new FilterExpression();", "filter1.FilterOperator = LogicalOperator.Or;",
                "//Didn't find a match for FetchConditionOperator.99", ".Values = new object[] { \"CONTOSO\\\\admin say \\\"hi\\\"\", \"2008-03-05T14:30:00\" };", "query.Criteria.Filters = new FilterExpression[] { filter1 };",
                "linkEntity1.JoinOperator = JoinOperator.LeftOuter;", "linkEntity1.LinkFromAttributeName = \"accountid\";",
                "linkEntity1.LinkToAttributeName = \"parentcustomerid\";", "//You have specified the alias \"c\".",
                "//You have specified columns for this link-entity.", "//You have specified a sort order for this link-entity.",
                "linkEntity1.LinkCriteria = new FilterExpression();", "query.LinkEntities = new LinkEntity[] { linkEntity1 };",
                "order1.OrderType = OrderType.Descending;", "query.Orders = new OrderExpression[] { order1 };" })
                Assert.Contains(line, cs);

            // These are the same fragments in VB form: New and parentheses for arrays, True,
            // apostrophe comments, and doubled quotes inside strings.
            foreach (string line in new[] {
                "Dim query As New QueryExpression()", "query.Distinct = True", "query.PageInfo.Count = 50",
                "query.EntityName = \"account\"", "columns.Attributes = New String() { \"name\", \"revenue\" }",
                "query.Criteria.FilterOperator = LogicalOperator.And", "condition1.Operator = ConditionOperator.Like",
                "condition2.Values = New Object() { \"0\", \"1\" }", "condition3.Operator = ConditionOperator.EqualUserId",
                "Dim filter1 As New FilterExpression()", "filter1.FilterOperator = LogicalOperator.Or",
                "'Didn't find a match for FetchConditionOperator.99", ".Values = New Object() { \"CONTOSO\\admin say \"\"hi\"\"\", \"2008-03-05T14:30:00\" }", "query.Criteria.Filters = New FilterExpression() { filter1 }",
                "linkEntity1.JoinOperator = JoinOperator.LeftOuter", "linkEntity1.LinkFromAttributeName = \"accountid\"",
                "linkEntity1.LinkToAttributeName = \"parentcustomerid\"", "'You have specified the alias \"c\".",
                "'You have specified columns for this link-entity.", "'You have specified a sort order for this link-entity.",
                "linkEntity1.LinkCriteria = New FilterExpression()", "query.LinkEntities = New LinkEntity() { linkEntity1 }",
                "order1.OrderType = OrderType.Descending", "query.Orders = New OrderExpression() { order1 }" })
                Assert.Contains(line, vb);
        }
    }
}
