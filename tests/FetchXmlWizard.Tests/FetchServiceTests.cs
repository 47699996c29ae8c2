/*
 * Tests FetchService against a CRM web service at TestUtil.Server, covering paging, how attribute
 * values are formatted for display, retrieving a single record and evaluating filters. Each test
 * instance sets Url and Credentials in its constructor, before any call. The tests then send
 * FetchXML strings and compare the returned CrmEntityCollection and CrmEntity contents with the
 * server's data. Counts and names asserted here hold only while that data set is unchanged.
 */
using System;
using System.Net;
using FetchXmlWizard.LocalCrmService3;
using ralviro.CRM.Fetch;
using Xunit;
using static FetchXmlWizard.Tests.TestUtil;

namespace FetchXmlWizard.Tests
{
    public class FetchServiceTests
    {
        private readonly FetchService _service = new FetchService();

        public FetchServiceTests()
        {
            // Built from TestUtil.Server, so setting the CRM_SERVER environment variable redirects
            // every call made by this class.
            _service.Url = "http://" + Server + "/MSCrmServices/2006/CrmService.asmx";
            // User name, password and domain must match an account the server accepts; with a
            // wrong password, calls fail with a protocol error, as LogonTests checks.
            _service.Credentials = new NetworkCredential("admin", "pass@word1", "CONTOSO");
        }

        [Fact]
        public void RetrieveMultiplePagesAndReadsRecords()
        {
            // The {0} placeholder is filled by string.Format with the page number, and ordering by
            // name keeps page contents stable. With count 2, page 1 holds two records and
            // MoreRecords is set. Page 3 holds a single record and MoreRecords is clear, so five
            // accounts match.
            string fetch = "<fetch mapping=\"logical\" count=\"2\" page=\"{0}\"><entity name=\"account\"><attribute name=\"name\" /><attribute name=\"industrycode\" /><attribute name=\"revenue\" /><attribute name=\"createdon\" /><order attribute=\"name\" /></entity></fetch>";
            CrmEntityCollection page1 = _service.RetrieveMultiple(string.Format(fetch, 1));
            Assert.Equal(2, page1.Count);
            Assert.True(page1.MoreRecords);
            Assert.NotNull(page1.PagingCookie);
            CrmEntity first = page1[0];
            Assert.Equal("Adventure Works", first["name"]);
            // AttributeNames keeps the order of the attribute elements in the fetch, not an
            // alphabetical one.
            Assert.Equal(new[] { "name", "industrycode", "revenue", "createdon" }, first.AttributeNames);
            // For a picklist, GetAttributeDisplayValue gives the option's label. Money gets
            // thousands separators and two decimals, and a date becomes month/day/year plus hours
            // and minutes. A plain string comes back unchanged, and an attribute the record lacks
            // gives null.
            Assert.Equal("Accounting", first.GetAttributeDisplayValue("industrycode"));
            Assert.Equal("150,000.00", first.GetAttributeDisplayValue("revenue"));
            Assert.Equal("01/15/2026 09:30", first.GetAttributeDisplayValue("createdon"));
            Assert.Equal("Adventure Works", first.GetAttributeDisplayValue("name"));
            Assert.Null(first.GetAttributeDisplayValue("nosuch"));

            CrmEntityCollection page3 = _service.RetrieveMultiple(string.Format(fetch, 3));
            Assert.Equal(1, page3.Count);
            Assert.False(page3.MoreRecords);
        }

        [Fact]
        public void RetrieveAndFiltersReturnTheRightRecords()
        {
            ColumnSet columns = new ColumnSet();
            columns.Attributes = new[] { "fullname" };
            // Only the columns named in the ColumnSet are requested, so only fullname is read from
            // the result.
            CrmEntity contact = _service.Retrieve("contact", new Guid("d0000000-0000-0000-0000-000000000003"), columns);
            Assert.Equal("Janet Leverling", contact["fullname"]);

            // Nests an OR filter inside an AND filter that uses between, not-like, on-or-after and
            // an in list. The descending order on name reverses the two accounts that pass.
            CrmEntityCollection accounts = _service.RetrieveMultiple("<fetch mapping=\"logical\"><entity name=\"account\"><attribute name=\"name\" /><order attribute=\"name\" descending=\"true\" />"
                + "<filter type=\"and\"><condition attribute=\"numberofemployees\" operator=\"between\"><value>10</value><value>500</value></condition>"
                + "<condition attribute=\"name\" operator=\"not-like\" value=\"c%\" /><condition attribute=\"createdon\" operator=\"on-or-after\" value=\"2026-01-01\" />"
                + "<condition attribute=\"statecode\" operator=\"in\"><value>0</value></condition>"
                + "<filter type=\"or\"><condition attribute=\"revenue\" operator=\"gt\" value=\"100000\" /><condition attribute=\"exchangerate\" operator=\"null\" /></filter></filter></entity></fetch>");
            Assert.Equal(2, accounts.Count);
            Assert.Equal("Fabrikam", accounts[0]["name"]);
            Assert.Equal("Adventure Works", accounts[1]["name"]);

            // The outer link keeps contacts that have no parent account in the count. Aggregate
            // results come back as strings, so the alias n reads "4", not 4.
            CrmEntityCollection count = _service.RetrieveMultiple("<fetch mapping=\"logical\" aggregate=\"true\"><entity name=\"contact\"><attribute name=\"contactid\" aggregate=\"count\" alias=\"n\" />"
                + "<link-entity name=\"account\" from=\"accountid\" to=\"parentcustomerid\" link-type=\"outer\" /></entity></fetch>");
            Assert.Equal("4", count[0]["n"]);
        }
    }
}
