/*
 * Drives the main window Form1 through its private handlers by reflection, the way menu clicks and
 * box edits would, against a server that TestUtil.LoggedOnForm has logged on to. Each test gets a
 * new logged-on form from the _form initializer. Parse puts FetchXML into the ccFetchXml box and
 * runs the parse handler; after that, the tree control's statement drives the XML box, the result
 * box, the clipboard output and the saved files. Any modal dialog has to be answered by a
 * WhenDialog scheduled before the call that opens it, and Menu rethrows failures from inside that
 * dialog. UserSettings is a shared instance, so recent files and settings carry over between forms
 * and tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using ralviro.CRM.Fetch;
using Xunit;
using static FetchXmlWizard.Tests.TestUtil;

namespace FetchXmlWizard.Tests
{
    /// <summary>
    /// The main window's menus and boxes, logged on to the stand-in.
    /// </summary>
    public class Form1Tests
    {
        /// <summary>
        /// Holds a column, an order, an eq-userid filter and an aliased link, so the tree, execute
        /// and converter tests each see every node kind. The text is compact, in the form
        /// Statement.ToString returns.
        /// </summary>
        private const string Query = "<fetch mapping=\"logical\"><entity name=\"account\"><attribute name=\"name\" /><order attribute=\"name\" descending=\"false\" /><filter type=\"and\"><condition attribute=\"ownerid\" operator=\"eq-userid\" /></filter><link-entity name=\"contact\" from=\"parentcustomerid\" to=\"accountid\" alias=\"c\"><attribute name=\"fullname\" /></link-entity></entity></fetch>";

        private readonly Form1 _form = LoggedOnForm();

        /// <summary>
        /// Finds a form field by name through TestUtil.Get; the cast throws if the field is of a
        /// different type.
        /// </summary>
        private T C<T>(string name)
        {
            return Get<T>(_form, name);
        }

        /// <summary>
        /// Read from the tree control on every access, so it reflects the latest parse or box edit.
        /// </summary>
        private FetchStatement Statement { get { return C<FetchControl>("ccFetch").FetchStatement; } }

        /// <summary>
        /// Handlers are invoked with a null sender and EventArgs.Empty. ThrowDialogError then turns
        /// a failure recorded inside an answered dialog into a failure of this test.
        /// </summary>
        private void Menu(string handler, Form form = null)
        {
            Call(form ?? _form, handler, null, EventArgs.Empty);
            ThrowDialogError();
        }

        private void Parse(string xml)
        {
            C<TextBox>("ccFetchXml").Text = xml;
            Menu("menuParse_Click");
        }

        [Fact]
        public void PageCountDistinctAndAggregateBoxes()
        {
            Parse(Query);
            ComboBox pageCount = C<ComboBox>("ccPageCount");
            ErrorProvider error = C<ErrorProvider>("errorProvider1");

            // A valid number rewrites the count attribute at once. Text that is not a number, or a
            // negative number, sets an error on the box and removes count. An empty box clears the
            // error and leaves PageCount at 0.
            pageCount.Text = "50";
            Assert.Contains("count=\"50\"", C<TextBox>("ccFetchXml").Text);
            Assert.Equal("", error.GetError(pageCount));
            pageCount.Text = "50x";
            Assert.NotEqual("", error.GetError(pageCount));
            Assert.DoesNotContain("count=", C<TextBox>("ccFetchXml").Text);
            pageCount.Text = "-5";
            Assert.NotEqual("", error.GetError(pageCount));
            Assert.DoesNotContain("count=", C<TextBox>("ccFetchXml").Text);
            pageCount.Text = "";
            Assert.Equal("", error.GetError(pageCount));
            Assert.Equal(0, Statement.PageCount);

            C<CheckBox>("ccDistinct").Checked = true;
            C<CheckBox>("ccAggregate").Checked = true;
            // Both boxes add attributes to the fetch element, distinct before aggregate.
            Assert.Contains("<fetch mapping=\"logical\" distinct=\"true\" aggregate=\"true\">", C<TextBox>("ccFetchXml").Text);
        }

        [Fact]
        public void ParseReplacesStatementAndTree()
        {
            Parse(Query);

            Assert.Equal(Query, Statement.ToString());
            // The box shows indented XML with newlines, while Statement.ToString stays compact.
            Assert.Contains("\n  <entity name=\"account\">", C<TextBox>("ccFetchXml").Text);
            EntityNode root = (EntityNode)C<FetchControl>("ccFetch").Nodes[0];
            // Child order is columns, then filter, then orders, then links. Columns show their
            // display name in parentheses, the filter shows its type, and the link shows from ->
            // to plus its alias.
            Assert.Equal(new[] { "name (Account Name)", "Filter (AND)", "Order by name", "contact (parentcustomerid -> accountid) as c" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("ownerid EqualUserId", root.Nodes[1].Nodes[0].Text);
            Assert.Equal("fullname (Full Name)", root.Nodes[3].Nodes[0].Text);

            // A failed parse writes the exception to the result box and switches to the result
            // tab, but leaves the earlier statement in place.
            Parse("<fetch><entity name=\"account\">");
            Assert.Contains("XmlException", C<TextBox>("ccResult").Text);
            Assert.Same(C<TabPage>("tabPageResult"), C<TabControl>("tabControl1").SelectedTab);
            Assert.Equal(Query, Statement.ToString());
        }

        [Fact]
        public void ExecuteShowsRecordsOrTheServersFault()
        {
            Parse(Query);
            Menu("menuExecute_Click");
            string result = C<TextBox>("ccResult").Text;
            // Line ends are normalized to CRLF before matching. A link's attribute element is
            // named with the alias, a dot and the attribute name, and the DoesNotContain check
            // confirms that the filter removed a known account.
            Assert.Contains("<name>Adventure Works</name>\r\n    <c.fullname>Andrew Fuller</c.fullname>", result.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            Assert.DoesNotContain("Alpine Ski House", result);
            Assert.Same(C<TabPage>("tabPageResult"), C<TabControl>("tabControl1").SelectedTab);

            // An unknown attribute on the link makes the server return a fault, and the execute
            // handler writes the fault's message into the result box instead of throwing.
            Parse(Query.Replace("\"fullname\"", "\"nosuch\""));
            Menu("menuExecute_Click");
            Assert.Contains("The entity 'contact' has no attribute 'nosuch'.", C<TextBox>("ccResult").Text);
        }

        [Fact]
        public void SaveAsSaveOpenAndRecentFiles()
        {
            // A directory with a unique name keeps files from other runs apart; it is deleted at
            // the end.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, "query.xml");
            Parse(Query);
            // Save As shows the form's SaveFileDialog modally. The timer finds the dialog's own
            // file-name box and save button by field name, fills in the path and clicks the
            // button.
            WhenDialog<Form>(d =>
            {
                SaveFileDialog dialog = C<SaveFileDialog>("saveQueryDialog");
                Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            });
            Menu("menuSaveAs_Click");

            Assert.Equal(C<TextBox>("ccFetchXml").Text, File.ReadAllText(path));
            Assert.EndsWith("[" + path + "]", _form.Text);
            // A recent-file item reads: its position, two spaces, the file name, two spaces, then
            // the directory in brackets.
            Assert.Equal("1  query.xml  [" + dir + "]", C<ToolStripMenuItem>("menuRecentFiles").DropDownItems[0].Text);
            C<CheckBox>("ccDistinct").Checked = true;
            // Once the form has a path, Save writes there without asking, so the new distinct
            // attribute reaches the file.
            Menu("menuSave_Click");
            Assert.Contains("distinct=\"true\"", File.ReadAllText(path));

            // The new form reads the recent list from UserSettings. Clicking the first item
            // reopens the file and restores the XML box, the tree and the Distinct box.
            Form1 second = new Form1();
            Get<ToolStripMenuItem>(second, "menuRecentFiles").DropDownItems[0].PerformClick();
            Assert.Equal(File.ReadAllText(path), Get<TextBox>(second, "ccFetchXml").Text);
            Assert.Equal("account", ((EntityNode)Get<FetchControl>(second, "ccFetch").Nodes[0]).Entity.EntityName);
            Assert.True(Get<CheckBox>(second, "ccDistinct").Checked);

            string notAQuery = Path.Combine(dir, "notes.xml");
            File.WriteAllText(notAQuery, "just text");
            // A file that is not XML still shows in the XML box, with the XmlException in the
            // result box. The title and save target stay on the earlier query, so the Save below
            // writes that file and notes.xml is untouched.
            Call(second, "Open", notAQuery);
            Assert.Contains("XmlException", Get<TextBox>(second, "ccResult").Text);
            Assert.Equal("just text", Get<TextBox>(second, "ccFetchXml").Text);
            Assert.EndsWith("[" + path + "]", second.Text);
            Menu("menuSave_Click", second);
            Assert.Equal("just text", File.ReadAllText(notAQuery));
            // After eight more files are pushed, the menu keeps eight items, newest first. 0.xml,
            // pushed first, ends up at position 8, and query.xml has dropped off.
            // UpdateRecentFiles has to run to rebuild the menu.
            for (int i = 0; i < 8; i++)
                UserSettings.Instance.SetLastOpenedFile(Path.Combine(dir, i + ".xml"));
            Call(second, "UpdateRecentFiles");
            ToolStripItemCollection recent = Get<ToolStripMenuItem>(second, "menuRecentFiles").DropDownItems;
            Assert.Equal(8, recent.Count);
            Assert.StartsWith("8  0.xml", recent[7].Text);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ClipboardAndFetchXmlSnippets()
        {
            Parse(Query);
            string shown = C<TextBox>("ccFetchXml").Text;
            // The formatted copy is the box's indented text, while the unformatted copy is the
            // compact ToString form.
            Menu("menuCopyToClipboardFormatted_Click");
            Assert.Equal(shown, Clipboard.GetText());
            Menu("menuCopyToClipboardUnformatted_Click");
            Assert.Equal(Query, Clipboard.GetText());

            string[] lines = C<TextBox>("ccFetchXml").Lines;
            // Each snippet handler shows a modal dialog as well as setting the clipboard, so a
            // closer is scheduled first.
            WhenDialog<Form>(d => d.Close());
            Menu("menuCreateCodeSnippetCSharp_Click");
            string[] cs = Clipboard.GetText().Replace("\r\n", "\n").Split('\n');
            // The C# snippet is one verbatim string, with each quote in the XML doubled. Its first
            // line opens the string and the line after the last XML line closes it.
            Assert.Equal("string fetchXml = @\"", cs[0]);
            Assert.Equal("\";", cs[lines.Length + 1]);
            Assert.Equal(lines, cs.Skip(1).Take(lines.Length).Select(l => l.Replace("\"\"", "\"")));

            WhenDialog<Form>(d => d.Close());
            Menu("menuCreateCodeSnippetVB_Click");
            string[] vb = Clipboard.GetText().Replace("\r\n", "\n").Split('\n');
            // Each VB line is a quoted piece followed by & _ for continuation. Substring(1, Length
            // - 6) strips the leading quote and the five characters of quote, space, &, space,
            // underscore; for "ab" & _ (9 characters) that leaves ab.
            Assert.Equal("Dim fetchXml As String = \"\" & _", vb[0]);
            Assert.Equal("\"\"", vb[lines.Length + 1]);
            Assert.All(vb.Skip(1).Take(lines.Length), l => Assert.Matches("^\".*\" & _$", l));
            Assert.Equal(lines, vb.Skip(1).Take(lines.Length).Select(l => l.Substring(1, l.Length - 6).Replace("\"\"", "\"")));
        }

        [Fact]
        public void QueryExpressionCodeAndRefusalForAggregates()
        {
            Parse(Query);
            WhenDialog<Form>(d => d.Close());
            Menu("menuConvertToQueryExpressionCSharp_Click");
            Assert.Equal(new QueryExpressionToCSharp(Statement).Convert(), Clipboard.GetText());
            WhenDialog<Form>(d => d.Close());
            Menu("menuConvertToQueryExpressionVB_Click");
            Assert.Equal(new QueryExpressionToVB(Statement).Convert(), Clipboard.GetText());
            // Type.EmptyTypes selects the private parameterless CreateCode, which returns
            // object-model code. fetchColumnSet2 is the column set of the second entity, the link.
            string objectCode = (string)typeof(Form1).GetMethod("CreateCode", BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null).Invoke(_form, null);
            Assert.Contains("FetchColumnSet fetchColumnSet2 = new FetchColumnSet();", objectCode);

            // With aggregate set, both converters show a "Cannot convert" dialog instead of
            // writing code. Seeding the clipboard with "before" proves it was left untouched.
            C<CheckBox>("ccAggregate").Checked = true;
            foreach (string handler in new[] { "menuConvertToQueryExpressionCSharp_Click", "menuConvertToQueryExpressionVB_Click" })
            {
                Clipboard.SetText("before");
                string title = null;
                WhenDialog<Form>(d => { title = d.Text; d.Close(); });
                Menu(handler);
                Assert.Equal("Cannot convert", title);
                Assert.Equal("before", Clipboard.GetText());
            }
        }

        [Fact]
        public void SettingsAreKeptInTheRegistry()
        {
            ToolStripMenuItem tooltips = C<ToolStripMenuItem>("menuShowTooltips");
            // Flipping the menu check makes sure a changed value is the one that gets saved and
            // read back, whatever its starting state.
            tooltips.Checked = !tooltips.Checked;
            UserSettings.Instance.OpenQueryPath = "/tmp/queries";
            UserSettings.Instance.SetLastOpenedFile("/tmp/queries/q.xml");
            UserSettings.Instance.Save();

            // The non-public constructor creates a new instance that reads the stored settings, as
            // a restart would. The password reads back empty because it was not saved.
            UserSettings restarted = (UserSettings)Activator.CreateInstance(typeof(UserSettings), true);
            Assert.Equal(Server, restarted.CrmServer);
            Assert.Equal("admin", restarted.UserName);
            Assert.Equal("CONTOSO", restarted.Domain);
            Assert.Equal("", restarted.Password);
            Assert.Equal(tooltips.Checked, restarted.DisplayToolTips);
            Assert.Equal("/tmp/queries", restarted.OpenQueryPath);
            Assert.Equal("/tmp/queries/q.xml", restarted.RecentFiles[0]);

            FormLogon logon = new FormLogon();
            // With this box checked, a successful logon keeps the password, and IsPasswordSaved
            // reads true after a reload.
            Get<CheckBox>(logon, "checkBoxSavePassword").Checked = true;
            WhenDialog<FormLogon>(l => LogOn(l));
            logon.ShowDialog();
            ThrowDialogError();
            UserSettings.Instance.Save();
            restarted = (UserSettings)Activator.CreateInstance(typeof(UserSettings), true);
            Assert.True(restarted.IsPasswordSaved);
            Assert.Equal("pass@word1", restarted.Password);
        }

        [Fact]
        public void ErrorDialogShowsFaultDetailAndTogglesDetails()
        {
            FetchService service = Get<FetchService>(_form, "_fetchService");
            // The form's logged-on service raises SoapException for an unknown entity, and the
            // fault carries detail XML.
            SoapException fault = Assert.Throws<SoapException>(() => service.Fetch("<fetch><entity name=\"nosuch\" /></fetch>"));
            string message = null;
            // Records whether the details box is visible before any click, after the first click
            // (and holds the exception text), and after the second click.
            bool[] detailsShown = new bool[3];
            WhenDialog<ExceptionBox>(box =>
            {
                message = Get<Label>(box, "labelMessage").Text;
                TextBox details = Get<TextBox>(box, "textBoxException");
                detailsShown[0] = details.Visible;
                Click(box, "buttonDetails");
                detailsShown[1] = details.Visible && details.Text.Contains("SoapException");
                Click(box, "buttonDetails");
                detailsShown[2] = details.Visible;
                Click(box, "buttonOk");
            });
            ExceptionBox.Show(_form, fault);
            ThrowDialogError();

            // For a fault with detail, the message adds ":Details: " and the detail XML; a fault
            // without detail shows its message alone.
            Assert.Contains(":Details: <error", message);
            Assert.Contains("The entity 'nosuch' does not exist.", message);
            Assert.Equal(new[] { false, true, false }, detailsShown);

            WhenDialog<ExceptionBox>(box => { message = Get<Label>(box, "labelMessage").Text; Click(box, "buttonOk"); });
            ExceptionBox.Show(_form, new SoapException("No detail", SoapException.ServerFaultCode));
            ThrowDialogError();
            Assert.Equal("No detail", message);
        }
    }
}
