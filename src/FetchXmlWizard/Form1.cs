/*
 * Main window of a query builder. After a logon dialog in Form1_Shown, it loads server metadata
 * into the tree control ccFetch, whose FetchStatement is the query model that the handlers read or
 * write. Each edit of the tree, page count, distinct or aggregate option writes into that
 * statement and calls UpdateFetchXml, which shows the statement as indented XML in the text tab.
 * Parse goes the other way: it builds a new statement from the XML text and pushes its values back
 * into the controls. File open and save, the recent-files menu and the code snippets work from
 * either the statement or the XML text, with folders, flags and recent files kept in UserSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using ralviro.CRM.Fetch;

namespace FetchXmlWizard
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Base window title; the CurrentFileName setter appends the open file's path to it.
        /// </summary>
        private const string ApplicationTitle = "Contoso's FetchXML Wizard";

        /// <summary>
        /// Set from the logon dialog in Form1_Shown and used by menuExecute_Click to send the
        /// statement's XML to the server.
        /// </summary>
        private FetchService _fetchService;
        private MetadataService3.MetadataService _metadataService;
        /// <summary>
        /// Stays null when RetrieveMetadata throws, and the tree control is then given null
        /// metadata.
        /// </summary>
        private MetadataService3.Metadata _metadata;
        /// <summary>
        /// Null until Open parses a file or Save As succeeds. It is only set through
        /// CurrentFileName, so the title follows it, and menuSave is enabled at those same two
        /// points.
        /// </summary>
        private string _currentFileName = null;

        public Form1()
        {
            InitializeComponent();

            Text = ApplicationTitle;
            // The tooltip flag from the settings drives both the menu check and the ToolTip;
            // menuShowTooltips_CheckedChanged writes it back.
            menuShowTooltips.Checked = UserSettings.Instance.DisplayToolTips;
            toolTip1.Active = menuShowTooltips.Checked;

            string recentFilePath = UserSettings.Instance.OpenQueryPath;
            string savePath = UserSettings.Instance.SaveQueryPath;
            // An empty stored path leaves the dialog's default start folder in place.
            if (recentFilePath.Length > 0)
            {
                openQueryDialog.InitialDirectory = recentFilePath;
            }
            if (savePath.Length > 0)
            {
                saveQueryDialog.InitialDirectory = savePath;
            }

            // Builds the Recent Files submenu once at start; Open and Save rebuild it after each
            // change.
            UpdateRecentFiles();
        }

        private string CurrentFileName
        {
            get { return _currentFileName; }
            // Example: null gives just the base title; a path gives the base title, a space and
            // the path in square brackets.
            set
            {
                _currentFileName = value;
                string title = ApplicationTitle;
                if (value != null)
                {
                    title += string.Format(" [{0}]", value);
                }
                Text = title;
            }
        }

        /// <summary>
        /// Runs when the window first appears, so the logon dialog is modal over a visible main
        /// form. Cancelling it ends the application rather than leaving a form with no service.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            var fLogon = new FormLogon();
            if (fLogon.ShowDialog(this) == DialogResult.OK)
            {
                Cursor = Cursors.WaitCursor;
                _fetchService = fLogon.FetchService;
                _metadataService = fLogon.CrmMetadataService;
                menuUserName.Text = fLogon.SystemUserName;

                // All metadata is retrieved synchronously on the UI thread; the wait cursor is the
                // only feedback. A failure is shown, and the tree goes on without metadata.
                try
                {
                    _metadata = _metadataService.RetrieveMetadata(MetadataService3.MetadataFlags.All);
                }
                catch (Exception ex)
                {
                    ExceptionBox.Show(this, ex);
                }
                ccFetch.Metadata = _metadata;

                // Renders the initial statement set in the designer, so the XML tab is filled
                // before any edit.
                UpdateFetchXml();
                ccFetch.Focus();
                Cursor = Cursors.Default;
            }
            else
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Every change path ends here: the statement is serialized, then reformatted. Hand edits
        /// in the XML tab are therefore lost at the next call.
        /// </summary>
        private void UpdateFetchXml()
        {
            ccFetchXml.Text = FormatXml(ccFetch.FetchStatement.ToString());
        }

        /// <summary>
        /// Maps the text to PageCount and the error icon. Empty or blank text stores 0 with no
        /// error, and "100" stores 100. "-5" stores -5 and "0" stores 0, both flagged. Text that
        /// int.Parse rejects, such as "abc" or a number beyond the int range, stores 0 and is
        /// flagged.
        /// </summary>
        private void ccPageCount_TextChanged(object sender, EventArgs e)
        {
            bool paging;
            if (ccPageCount.Text.Trim().Length == 0)
            {
                ccFetch.FetchStatement.PageCount = 0;
                paging = true;
            }
            else
            {
                try
                {
                    int page = int.Parse(ccPageCount.Text);
                    ccFetch.FetchStatement.PageCount = page;
                    paging = page > 0;
                }
                catch
                {
                    ccFetch.FetchStatement.PageCount = 0;
                    paging = false;
                }
            }

            if (paging)
            {
                // An empty message clears the ErrorProvider icon.
                errorProvider1.SetError(ccPageCount, "");
            }
            else
            {
                errorProvider1.SetError(ccPageCount, "Please specify a positive integer value or leave the field empty. As long as you type in a non-numeric string or a negative value, the Page Count will not be used.");
            }

            UpdateFetchXml();
        }

        private void ccDistinct_CheckedChanged(object sender, EventArgs e)
        {
            // Writes straight into the shared statement, then refreshes the XML tab.
            ccFetch.FetchStatement.Distinct = ccDistinct.Checked;
            UpdateFetchXml();
        }

        private void ccAggregate_CheckedChanged(object sender, EventArgs e)
        {
            // Also reached when the tree's aggregate events or Parse set Checked. The designer
            // keeps this checkbox disabled, so those are its only drivers.
            ccFetch.FetchStatement.Aggregate = ccAggregate.Checked;
            UpdateFetchXml();
        }

        /// <summary>
        /// Round-trips the XML through a reader and an indenting writer; WriteNode copies the whole
        /// document and no XML declaration is written. Malformed input throws XmlException to the
        /// caller. For example, &lt;fetch&gt;&lt;entity name="a"/&gt;&lt;/fetch&gt; comes back with
        /// entity on its own indented line.
        /// </summary>
        private string FormatXml(string xml)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            // The writer must be disposed, which flushes it, before sb is read; this is why the
            // return follows the using blocks.
            using (XmlWriter xmlWriter = XmlWriter.Create(sb, settings))
            {
                using (TextReader reader = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(reader))
                    {
                        xmlWriter.WriteNode(xmlReader, true);
                    }
                }
            }

            return sb.ToString();
        }

        private void ccFetch_ContentChanged(object sender, EventArgs e)
        {
            UpdateFetchXml();
        }

        /// <summary>
        /// Sends the statement's single-line XML, then formats the response. Any failure, whether
        /// from the call or from formatting, puts the exception's full text in the result box
        /// instead. The Result tab is selected in both cases.
        /// </summary>
        private void menuExecute_Click(object sender, EventArgs e)
        {
            try
            {
                ccResult.Text = FormatXml(_fetchService.Fetch(ccFetch.FetchStatement.ToString()));
            }
            catch (Exception xEx)
            {
                ccResult.Text = xEx.ToString();
            }
            tabControl1.SelectedTab = tabPageResult;
        }

        private void ccFetchXml_KeyDown(object sender, KeyEventArgs e)
        {
            // Exact match on Control alone, so Ctrl+Shift+A does nothing here.
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ccFetchXml.SelectAll();
            }
        }

        private void ccResult_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ccResult.SelectAll();
            }
        }

        /// <summary>
        /// FromXml runs first because the control updates below fire handlers that call
        /// UpdateFetchXml, which overwrites the editor text. The checkboxes and page count write
        /// into the old statement, which is then replaced by the parsed one, so the parsed values
        /// are kept. On a parse error, only the Result tab changes.
        /// </summary>
        private void menuParse_Click(object sender, EventArgs e)
        {
            try
            {
                FetchStatement statement = FetchStatement.FromXml(ccFetchXml.Text);

                ccAggregate.Checked = statement.Aggregate;
                ccDistinct.Checked = statement.Distinct;
                // A PageCount of 0 or less becomes empty text, which the TextChanged handler
                // treats as no paging.
                ccPageCount.Text = statement.PageCount > 0 ? statement.PageCount.ToString() : string.Empty;
                ccFetch.FetchStatement = statement;

                tabControl1.SelectedTab = tabPageQuery;
                // Regenerates the XML from the new statement, since the earlier refreshes came
                // from the statement being replaced.
                ccFetch_ContentChanged(sender, e);
            }
            catch (Exception xEx)
            {
                ccResult.Text = xEx.ToString();
                tabControl1.SelectedTab = tabPageResult;
            }
        }

        /// <summary>
        /// Keeps the checkbox in step with the tree; the checkbox's own handler then copies the
        /// flag into the statement.
        /// </summary>
        private void ccFetch_AggregateRemoved(object sender, EventArgs e)
        {
            ccAggregate.Checked = false;
        }

        private void ccFetch_AggregateSpecified(object sender, EventArgs e)
        {
            ccAggregate.Checked = true;
        }

        private void menuShowTooltips_CheckedChanged(object sender, EventArgs e)
        {
            toolTip1.Active = menuShowTooltips.Checked;
            // Written back to UserSettings, from which the constructor reads it.
            UserSettings.Instance.DisplayToolTips = menuShowTooltips.Checked;
        }

        /// <summary>
        /// Loads the file into the XML tab and parses it through menuParse_Click. The open folder
        /// is stored before reading, so it is kept even if the file cannot be read. Read errors are
        /// shown through ExceptionBox.
        /// </summary>
        private void Open(string path)
        {
            try
            {
                UserSettings.Instance.OpenQueryPath = new FileInfo(path).DirectoryName;
                using (FileStream fsr = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(fsr))
                {
                    string fetchXml = sr.ReadToEnd();
                    ccFetchXml.Text = fetchXml;

                    // Parse errors are not rethrown here; menuParse_Click shows them in the result
                    // tab and keeps the old statement. The file's text then stays in the editor, and
                    // the file is not recorded as current or recent, so Save cannot overwrite it.
                    FetchStatement statement = ccFetch.FetchStatement;
                    menuParse_Click(null, null);
                    // A reference check: menuParse_Click assigns a new statement only when FromXml
                    // succeeds, so an unchanged reference marks a failed parse.
                    if (ccFetch.FetchStatement == statement)
                        return;

                    ccFetch_ContentChanged(null, null);
                    CurrentFileName = path;
                    menuSave.Enabled = true;

                    UserSettings.Instance.SetLastOpenedFile(CurrentFileName);
                    UpdateRecentFiles();
                }
            }
            catch (Exception xEx)
            {
                ExceptionBox.Show(this, xEx);
            }
        }

        private void menuOpen_Click(object sender, EventArgs e)
        {
            if (openQueryDialog.ShowDialog(this) == DialogResult.OK)
            {
                Open(openQueryDialog.FileName);
            }
        }

        /// <summary>
        /// Clears the submenu first, so earlier items do not pile up. A path that FileInfo rejects
        /// is skipped without advancing cnt, so numbers stay consecutive: paths a, invalid, b give
        /// items 1 and 2. The full path is kept in Tag for RecentFile_Click.
        /// </summary>
        private void UpdateRecentFiles()
        {
            menuRecentFiles.DropDownItems.Clear();
            int cnt = 1;
            foreach (string file in UserSettings.Instance.RecentFiles)
            {
                try
                {
                    FileInfo fi = new FileInfo(file);
                    ToolStripMenuItem mi = new ToolStripMenuItem(string.Format("{0}  {1}  [{2}]", cnt, fi.Name, fi.DirectoryName));
                    mi.Tag = file;
                    mi.Click += new EventHandler(RecentFile_Click);
                    menuRecentFiles.DropDownItems.Add(mi);
                    cnt++;
                }
                catch { }
            }
        }

        /// <summary>
        /// The cast expects the sender to be one of the items built in UpdateRecentFiles.
        /// </summary>
        private void RecentFile_Click(object sender, EventArgs e)
        {
            Open((string)(sender as ToolStripMenuItem).Tag);
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The save folder is stored as soon as a name is picked, even if writing then fails; the
        /// title and Save only change on success.
        /// </summary>
        private void menuSaveAs_Click(object sender, EventArgs e)
        {
            if (saveQueryDialog.ShowDialog(this) == DialogResult.OK)
            {
                UserSettings.Instance.SaveQueryPath = new FileInfo(saveQueryDialog.FileName).DirectoryName;
                if (Save(saveQueryDialog.FileName))
                {
                    CurrentFileName = saveQueryDialog.FileName;
                    menuSave.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Writes the formatted XML of the statement, not the editor text, so unparsed hand edits
        /// in the XML tab are not saved. FileMode.Create truncates an existing file, and
        /// Encoding.UTF8 writes a byte-order mark. Returns false after showing the error.
        /// </summary>
        private bool Save(string filename)
        {
            try
            {
                using (FileStream fsw = new FileStream(filename, FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(fsw, Encoding.UTF8))
                {
                    sw.Write(FormatXml(ccFetch.FetchStatement.ToString()));

                    // Recording the file here puts it into the recent list for both Save and Save
                    // As.
                    UserSettings.Instance.SetLastOpenedFile(filename);
                    UpdateRecentFiles();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionBox.Show(this, ex);
                return false;
            }
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            // menuSave is enabled only after Open or Save As has set CurrentFileName, so the name
            // is not null here.
            Save(CurrentFileName);
        }

        /// <summary>
        /// Builds a verbatim string literal from the editor lines, doubling each double quote as
        /// that literal requires. For example, &lt;fetch distinct="false"&gt; becomes &lt;fetch
        /// distinct=""false""&gt;. The literal starts with a line break after @" and ends with one
        /// before the closing quote.
        /// </summary>
        private void menuCreateCodeSnippetCSharp_Click(object sender, EventArgs e)
        {
            string[] lines = ccFetchXml.Lines;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("string fetchXml = @\"");
            foreach (var line in lines)
            {
                sb.AppendLine(line.Replace("\"", "\"\""));
            }
            sb.AppendLine("\";");
            Clipboard.SetText(sb.ToString());
            MessageBox.Show(this, "Code Snippet copied to the clipboard!", "C#", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Each line becomes its own quoted piece, with quotes doubled and "&amp; _" as the
        /// continuation. Empty strings open and close the chain so every line can end the same way.
        /// For example, &lt;all-attributes /&gt; becomes "&lt;all-attributes /&gt;" &amp; _. No
        /// line breaks are placed between the pieces.
        /// </summary>
        private void menuCreateCodeSnippetVB_Click(object sender, EventArgs e)
        {
            string[] lines = ccFetchXml.Lines;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Dim fetchXml As String = \"\" & _");
            foreach (var line in lines)
            {
                sb.AppendLine("\"" + line.Replace("\"", "\"\"") + "\" & _");
            }
            sb.AppendLine("\"\"");
            Clipboard.SetText(sb.ToString());
            MessageBox.Show(this, "Code Snippet copied to the clipboard!", "Visual Basic", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Walks the statement by reflection and collects construction lines in the
        /// CodeCreationParams buffer, returning that buffer's text.
        /// </summary>
        private string CreateCode()
        {
            CodeCreationParams ccp = new CodeCreationParams();
            CreateCode(ccFetch.FetchStatement, ccp);
            return ccp._code.ToString();
        }

        /// <summary>
        /// Recursive step: ccp supplies a variable name and a creation line, then one line is
        /// emitted per public instance property. The variable name is returned so the caller can
        /// assign it. A null object yields an empty string.
        /// </summary>
        private string CreateCode(object o, CodeCreationParams ccp)
        {
            if (o == null) return string.Empty;

            ccp.Add("");
            string vName = ccp.GetVarName(o);
            string objCreationCode = ccp.CreateObject(o, vName);
            ccp.Add(objCreationCode);

            PropertyInfo[] props = o.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (PropertyInfo pi in props)
            {
                object propVal = pi.GetValue(o, null);
                // Null values become explicit null assignments and skip the type checks below.
                if (propVal == null)
                {
                    ccp.Add("{0}.{1} = null;", vName, pi.Name);
                    continue;
                }

                // Whether a property is a collection depends on its declared type implementing
                // ICollection, not on the value it holds.
                Type[] interfaces = pi.PropertyType.GetInterfaces();
                bool isCollection = false;
                if (interfaces != null) foreach (Type tInterface in interfaces)
                    {
                        if (tInterface == typeof(ICollection))
                        {
                            isCollection = true;
                            break;
                        }
                    }

                // Order matters: StringCollection and ArrayList also implement ICollection, so
                // they are tested before the general collection branch, which recurses into each
                // element.
                if (pi.PropertyType == typeof(string))
                {
                    ccp.Add("{0}.{1} = \"{2}\";", vName, pi.Name, propVal);
                }
                else if (pi.PropertyType == typeof(string[]))
                {
                    // Example: { "a", "b" } is written as new string[] { "a", "b" };.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("new string[] { ");
                    string[] vals = (string[])propVal;
                    int cnt = 0;
                    foreach (string v in vals)
                    {
                        if (cnt > 0) sb.Append(", ");
                        sb.Append("\"" + v + "\"");
                        cnt++;
                    }
                    sb.Append(" };");
                    ccp.Add("{0}.{1} = {2};", vName, pi.Name, sb.ToString());
                }
                else if (pi.PropertyType == typeof(bool))
                {
                    bool val = (bool)propVal;
                    // Lower-case literals are written because bool.ToString gives True and False.
                    ccp.Add("{0}.{1} = {2};", vName, pi.Name, val ? "true" : "false");
                }
                else if (pi.PropertyType == typeof(StringCollection))
                {
                    StringCollection sc = (StringCollection)propVal;
                    foreach (string s in sc)
                    {
                        ccp.Add("{0}.{1}.Add(\"{2}\");", vName, pi.Name, s);
                    }
                }
                else if (pi.PropertyType == typeof(ArrayList))
                {
                    ArrayList al = (ArrayList)propVal;
                    foreach (var o2 in al)
                    {
                        ccp.Add("{0}.{1}.Add(\"{2}\");", vName, pi.Name, o2.ToString());
                    }
                }
                else if (isCollection)
                {
                    ICollection ic = (ICollection)propVal;
                    foreach (object o2 in ic)
                    {
                        string code = CreateCode(o2, ccp);
                        ccp.Add("{0}.{1}.Add({2});", vName, pi.Name, code);
                    }
                }
                else if (!pi.PropertyType.IsValueType)
                {
                    string code = CreateCode(propVal, ccp);
                    ccp.Add("{0}.{1} = {2};", vName, pi.Name, code);
                }
                else
                {
                    // Remaining value types go through string.Format in their default ToString
                    // form, e.g. PageCount = 50.
                    ccp.Add("{0}.{1} = {2};", vName, pi.Name, propVal);
                }
            }

            ccp.Add("");

            return vName;
        }

        private void menuCopyToClipboardFormatted_Click(object sender, EventArgs e)
        {
            // Copies the indented text exactly as shown in the XML tab, hand edits included.
            Clipboard.SetText(ccFetchXml.Text);
        }

        private void menuCopyToClipboardUnformatted_Click(object sender, EventArgs e)
        {
            // Copies the single-line form straight from the statement, so hand edits in the XML
            // tab are left out.
            Clipboard.SetText(ccFetch.FetchStatement.ToString());
        }

        private void menuConvertToQueryExpressionCSharp_Click(object sender, EventArgs e)
        {
            // Checked first, so an aggregate query never reaches the converter.
            if (ccFetch.FetchStatement.Aggregate)
            {
                MessageBox.Show(this, "Query expressions do not support aggregates.", "Cannot convert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                // The converter reads the live statement; its output goes to the clipboard, and
                // any exception is shown instead.
                var converter = new QueryExpressionToCSharp(ccFetch.FetchStatement);
                string code = converter.Convert();

                Clipboard.SetText(code);
                MessageBox.Show(this, "Code Snippet copied to the clipboard!", "C#", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                ExceptionBox.Show(this, ex);
            }
        }

        private void menuConvertToQueryExpressionVB_Click(object sender, EventArgs e)
        {
            // Same guard and flow as the C# conversion, using the VB converter.
            if (ccFetch.FetchStatement.Aggregate)
            {
                MessageBox.Show(this, "Query expressions do not support aggregates.", "Cannot convert", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                var converter = new QueryExpressionToVB(ccFetch.FetchStatement);
                string code = converter.Convert();

                Clipboard.SetText(code);
                MessageBox.Show(this, "Code Snippet copied to the clipboard!", "Visual Basic", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                ExceptionBox.Show(this, ex);
            }
        }
    }
}
