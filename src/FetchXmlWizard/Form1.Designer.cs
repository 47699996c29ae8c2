namespace FetchXmlWizard
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ralviro.CRM.Fetch.FetchStatement fetchStatement1 = new ralviro.CRM.Fetch.FetchStatement();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageQuery = new System.Windows.Forms.TabPage();
            this.ccFetch = new FetchControl(this.components);
            this.ccAggregate = new System.Windows.Forms.CheckBox();
            this.ccDistinct = new System.Windows.Forms.CheckBox();
            this.ccPageCount = new System.Windows.Forms.ComboBox();
            this.labelPageCount = new System.Windows.Forms.Label();
            this.tabPageFetchXml = new System.Windows.Forms.TabPage();
            this.ccFetchXml = new System.Windows.Forms.TextBox();
            this.tabPageResult = new System.Windows.Forms.TabPage();
            this.ccResult = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuUserName = new System.Windows.Forms.ToolStripMenuItem();
            this.menuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopyToClipboardFormatted = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCopyToClipboardUnformatted = new System.Windows.Forms.ToolStripMenuItem();
            this.menuQuery = new System.Windows.Forms.ToolStripMenuItem();
            this.menuExecute = new System.Windows.Forms.ToolStripMenuItem();
            this.parseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.createCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fetchXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.queryExpressionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuConvertToQueryExpressionCSharp = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuShowTooltips = new System.Windows.Forms.ToolStripMenuItem();
            this.openQueryDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveQueryDialog = new System.Windows.Forms.SaveFileDialog();
            this.menuConvertToQueryExpressionVB = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabPageQuery.SuspendLayout();
            this.tabPageFetchXml.SuspendLayout();
            this.tabPageResult.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageQuery);
            this.tabControl1.Controls.Add(this.tabPageFetchXml);
            this.tabControl1.Controls.Add(this.tabPageResult);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 24);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(808, 542);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPageQuery
            // 
            this.tabPageQuery.Controls.Add(this.ccFetch);
            this.tabPageQuery.Controls.Add(this.ccAggregate);
            this.tabPageQuery.Controls.Add(this.ccDistinct);
            this.tabPageQuery.Controls.Add(this.ccPageCount);
            this.tabPageQuery.Controls.Add(this.labelPageCount);
            this.tabPageQuery.Location = new System.Drawing.Point(4, 22);
            this.tabPageQuery.Name = "tabPageQuery";
            this.tabPageQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageQuery.Size = new System.Drawing.Size(800, 516);
            this.tabPageQuery.TabIndex = 0;
            this.tabPageQuery.Text = "Query";
            this.tabPageQuery.UseVisualStyleBackColor = true;
            // 
            // ccFetch
            // 
            this.ccFetch.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            fetchStatement1.Aggregate = false;
            fetchStatement1.Distinct = false;
            fetchStatement1.Entity = null;
            fetchStatement1.PageCount = 0;
            fetchStatement1.PageNumber = 1;
            fetchStatement1.PagingCookie = null;
            this.ccFetch.FetchStatement = fetchStatement1;
            this.ccFetch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccFetch.ImageIndex = 0;
            this.ccFetch.Location = new System.Drawing.Point(6, 31);
            this.ccFetch.Metadata = null;
            this.ccFetch.Name = "ccFetch";
            this.ccFetch.SelectedImageIndex = 0;
            this.ccFetch.ShowRootLines = false;
            this.ccFetch.Size = new System.Drawing.Size(785, 479);
            this.ccFetch.TabIndex = 14;
            this.toolTip1.SetToolTip(this.ccFetch, "Right-Click here to add or remove query settings.");
            this.ccFetch.AggregateSpecified += new System.EventHandler(this.ccFetch_AggregateSpecified);
            this.ccFetch.ContentChanged += new System.EventHandler(this.ccFetch_ContentChanged);
            this.ccFetch.AggregateRemoved += new System.EventHandler(this.ccFetch_AggregateRemoved);
            // 
            // ccAggregate
            // 
            this.ccAggregate.AutoSize = true;
            this.ccAggregate.Enabled = false;
            this.ccAggregate.Location = new System.Drawing.Point(327, 6);
            this.ccAggregate.Name = "ccAggregate";
            this.ccAggregate.Size = new System.Drawing.Size(77, 17);
            this.ccAggregate.TabIndex = 8;
            this.ccAggregate.Text = "Aggregate";
            this.toolTip1.SetToolTip(this.ccAggregate, "Aggregate must be specified if the result should return the number of records matching your query rather than attributes. ");
            this.ccAggregate.UseVisualStyleBackColor = true;
            this.ccAggregate.CheckedChanged += new System.EventHandler(this.ccAggregate_CheckedChanged);
            // 
            // ccDistinct
            // 
            this.ccDistinct.AutoSize = true;
            this.ccDistinct.Location = new System.Drawing.Point(226, 6);
            this.ccDistinct.Name = "ccDistinct";
            this.ccDistinct.Size = new System.Drawing.Size(95, 17);
            this.ccDistinct.TabIndex = 7;
            this.ccDistinct.Text = "Distinct Values";
            this.toolTip1.SetToolTip(this.ccDistinct, "If checked, the returned data does not contain duplicate records. Using this option prevents the result set from containing the paging-cookie attribute.");
            this.ccDistinct.UseVisualStyleBackColor = true;
            this.ccDistinct.CheckedChanged += new System.EventHandler(this.ccDistinct_CheckedChanged);
            // 
            // ccPageCount
            // 
            this.ccPageCount.FormatString = "N0";
            this.ccPageCount.FormattingEnabled = true;
            this.ccPageCount.Items.AddRange(new object[] {
            "50",
            "100",
            "150",
            "200",
            "250"});
            this.ccPageCount.Location = new System.Drawing.Point(78, 4);
            this.ccPageCount.Name = "ccPageCount";
            this.ccPageCount.Size = new System.Drawing.Size(121, 21);
            this.ccPageCount.TabIndex = 6;
            this.toolTip1.SetToolTip(this.ccPageCount, "The number of items to return in one query. Leave this field empty to return all entities at once.");
            this.ccPageCount.TextChanged += new System.EventHandler(this.ccPageCount_TextChanged);
            // 
            // labelPageCount
            // 
            this.labelPageCount.AutoSize = true;
            this.labelPageCount.Location = new System.Drawing.Point(3, 7);
            this.labelPageCount.Name = "labelPageCount";
            this.labelPageCount.Size = new System.Drawing.Size(67, 13);
            this.labelPageCount.TabIndex = 2;
            this.labelPageCount.Text = "Page Count:";
            // 
            // tabPageFetchXml
            // 
            this.tabPageFetchXml.Controls.Add(this.ccFetchXml);
            this.tabPageFetchXml.Location = new System.Drawing.Point(4, 22);
            this.tabPageFetchXml.Name = "tabPageFetchXml";
            this.tabPageFetchXml.Size = new System.Drawing.Size(800, 516);
            this.tabPageFetchXml.TabIndex = 2;
            this.tabPageFetchXml.Text = "Fetch XML";
            this.tabPageFetchXml.UseVisualStyleBackColor = true;
            // 
            // ccFetchXml
            // 
            this.ccFetchXml.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccFetchXml.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccFetchXml.Location = new System.Drawing.Point(0, 0);
            this.ccFetchXml.Multiline = true;
            this.ccFetchXml.Name = "ccFetchXml";
            this.ccFetchXml.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ccFetchXml.Size = new System.Drawing.Size(800, 516);
            this.ccFetchXml.TabIndex = 3;
            this.toolTip1.SetToolTip(this.ccFetchXml, "This is the XML of your query. It is updated whenever you make a change to the input fields on this form.");
            this.ccFetchXml.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ccFetchXml_KeyDown);
            // 
            // tabPageResult
            // 
            this.tabPageResult.Controls.Add(this.ccResult);
            this.tabPageResult.Location = new System.Drawing.Point(4, 22);
            this.tabPageResult.Name = "tabPageResult";
            this.tabPageResult.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageResult.Size = new System.Drawing.Size(800, 516);
            this.tabPageResult.TabIndex = 1;
            this.tabPageResult.Text = "Result";
            this.tabPageResult.UseVisualStyleBackColor = true;
            // 
            // ccResult
            // 
            this.ccResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ccResult.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ccResult.Location = new System.Drawing.Point(3, 3);
            this.ccResult.Multiline = true;
            this.ccResult.Name = "ccResult";
            this.ccResult.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.ccResult.Size = new System.Drawing.Size(794, 510);
            this.ccResult.TabIndex = 4;
            this.toolTip1.SetToolTip(this.ccResult, "This is the result from the CRM server. If an error occurred, the exception details are listed instead.");
            this.ccResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ccResult_KeyDown);
            // 
            // toolTip1
            // 
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.ToolTipTitle = "Description";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.menuUserName,
            this.menuEdit,
            this.menuQuery,
            this.createCodeToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(808, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpen,
            this.menuSave,
            this.menuSaveAs,
            this.toolStripMenuItem1,
            this.menuRecentFiles,
            this.toolStripMenuItem2,
            this.menuExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // menuOpen
            // 
            this.menuOpen.Image = ((System.Drawing.Image)(resources.GetObject("menuOpen.Image")));
            this.menuOpen.Name = "menuOpen";
            this.menuOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.menuOpen.Size = new System.Drawing.Size(151, 22);
            this.menuOpen.Text = "&Open";
            this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
            // 
            // menuSave
            // 
            this.menuSave.Enabled = false;
            this.menuSave.Image = ((System.Drawing.Image)(resources.GetObject("menuSave.Image")));
            this.menuSave.Name = "menuSave";
            this.menuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.menuSave.Size = new System.Drawing.Size(151, 22);
            this.menuSave.Text = "&Save";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuSaveAs
            // 
            this.menuSaveAs.Name = "menuSaveAs";
            this.menuSaveAs.Size = new System.Drawing.Size(151, 22);
            this.menuSaveAs.Text = "Save &As";
            this.menuSaveAs.Click += new System.EventHandler(this.menuSaveAs_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(148, 6);
            // 
            // menuRecentFiles
            // 
            this.menuRecentFiles.Name = "menuRecentFiles";
            this.menuRecentFiles.Size = new System.Drawing.Size(151, 22);
            this.menuRecentFiles.Text = "Recent Files";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(148, 6);
            // 
            // menuExit
            // 
            this.menuExit.Name = "menuExit";
            this.menuExit.Size = new System.Drawing.Size(151, 22);
            this.menuExit.Text = "E&xit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuUserName
            // 
            this.menuUserName.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.menuUserName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuUserName.Name = "menuUserName";
            this.menuUserName.Size = new System.Drawing.Size(12, 20);
            // 
            // menuEdit
            // 
            this.menuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToClipboardToolStripMenuItem});
            this.menuEdit.Name = "menuEdit";
            this.menuEdit.Size = new System.Drawing.Size(37, 20);
            this.menuEdit.Text = "&Edit";
            // 
            // copyToClipboardToolStripMenuItem
            // 
            this.copyToClipboardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuCopyToClipboardFormatted,
            this.menuCopyToClipboardUnformatted});
            this.copyToClipboardToolStripMenuItem.Name = "copyToClipboardToolStripMenuItem";
            this.copyToClipboardToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyToClipboardToolStripMenuItem.Text = "Copy to Clipboard";
            // 
            // menuCopyToClipboardFormatted
            // 
            this.menuCopyToClipboardFormatted.Name = "menuCopyToClipboardFormatted";
            this.menuCopyToClipboardFormatted.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.menuCopyToClipboardFormatted.Size = new System.Drawing.Size(276, 22);
            this.menuCopyToClipboardFormatted.Text = "Formatted (Multiline)";
            this.menuCopyToClipboardFormatted.Click += new System.EventHandler(this.menuCopyToClipboardFormatted_Click);
            // 
            // menuCopyToClipboardUnformatted
            // 
            this.menuCopyToClipboardUnformatted.Name = "menuCopyToClipboardUnformatted";
            this.menuCopyToClipboardUnformatted.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.C)));
            this.menuCopyToClipboardUnformatted.Size = new System.Drawing.Size(276, 22);
            this.menuCopyToClipboardUnformatted.Text = "Unformatted (Single Line)";
            this.menuCopyToClipboardUnformatted.Click += new System.EventHandler(this.menuCopyToClipboardUnformatted_Click);
            // 
            // menuQuery
            // 
            this.menuQuery.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuExecute,
            this.parseToolStripMenuItem1});
            this.menuQuery.Name = "menuQuery";
            this.menuQuery.Size = new System.Drawing.Size(49, 20);
            this.menuQuery.Text = "&Query";
            // 
            // menuExecute
            // 
            this.menuExecute.Name = "menuExecute";
            this.menuExecute.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.menuExecute.Size = new System.Drawing.Size(150, 22);
            this.menuExecute.Text = "&Execute";
            this.menuExecute.Click += new System.EventHandler(this.menuExecute_Click);
            // 
            // parseToolStripMenuItem1
            // 
            this.parseToolStripMenuItem1.Name = "parseToolStripMenuItem1";
            this.parseToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.parseToolStripMenuItem1.Size = new System.Drawing.Size(150, 22);
            this.parseToolStripMenuItem1.Text = "Parse";
            this.parseToolStripMenuItem1.Click += new System.EventHandler(this.menuParse_Click);
            // 
            // createCodeToolStripMenuItem
            // 
            this.createCodeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fetchXMLToolStripMenuItem,
            this.queryExpressionToolStripMenuItem});
            this.createCodeToolStripMenuItem.Name = "createCodeToolStripMenuItem";
            this.createCodeToolStripMenuItem.Size = new System.Drawing.Size(80, 20);
            this.createCodeToolStripMenuItem.Text = "&Create Code";
            // 
            // fetchXMLToolStripMenuItem
            // 
            this.fetchXMLToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cToolStripMenuItem,
            this.vBToolStripMenuItem});
            this.fetchXMLToolStripMenuItem.Name = "fetchXMLToolStripMenuItem";
            this.fetchXMLToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.fetchXMLToolStripMenuItem.Text = "Fetch XML";
            // 
            // cToolStripMenuItem
            // 
            this.cToolStripMenuItem.Name = "cToolStripMenuItem";
            this.cToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cToolStripMenuItem.Text = "C#";
            this.cToolStripMenuItem.Click += new System.EventHandler(this.menuCreateCodeSnippetCSharp_Click);
            // 
            // vBToolStripMenuItem
            // 
            this.vBToolStripMenuItem.Name = "vBToolStripMenuItem";
            this.vBToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.vBToolStripMenuItem.Text = "VB";
            this.vBToolStripMenuItem.Click += new System.EventHandler(this.menuCreateCodeSnippetVB_Click);
            // 
            // queryExpressionToolStripMenuItem
            // 
            this.queryExpressionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuConvertToQueryExpressionCSharp,
            this.menuConvertToQueryExpressionVB});
            this.queryExpressionToolStripMenuItem.Name = "queryExpressionToolStripMenuItem";
            this.queryExpressionToolStripMenuItem.Size = new System.Drawing.Size(170, 22);
            this.queryExpressionToolStripMenuItem.Text = "Query Expression";
            // 
            // menuConvertToQueryExpressionCSharp
            // 
            this.menuConvertToQueryExpressionCSharp.Name = "menuConvertToQueryExpressionCSharp";
            this.menuConvertToQueryExpressionCSharp.Size = new System.Drawing.Size(152, 22);
            this.menuConvertToQueryExpressionCSharp.Text = "C#";
            this.menuConvertToQueryExpressionCSharp.Click += new System.EventHandler(this.menuConvertToQueryExpressionCSharp_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuShowTooltips});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // menuShowTooltips
            // 
            this.menuShowTooltips.CheckOnClick = true;
            this.menuShowTooltips.Name = "menuShowTooltips";
            this.menuShowTooltips.Size = new System.Drawing.Size(151, 22);
            this.menuShowTooltips.Text = "Show Tooltips";
            this.menuShowTooltips.CheckedChanged += new System.EventHandler(this.menuShowTooltips_CheckedChanged);
            // 
            // openQueryDialog
            // 
            this.openQueryDialog.Filter = "XML Files|*.xml|All Files|*.*";
            // 
            // saveQueryDialog
            // 
            this.saveQueryDialog.Filter = "XML Files|*.xml|All Files|*.*";
            // 
            // menuConvertToQueryExpressionVB
            // 
            this.menuConvertToQueryExpressionVB.Name = "menuConvertToQueryExpressionVB";
            this.menuConvertToQueryExpressionVB.Size = new System.Drawing.Size(152, 22);
            this.menuConvertToQueryExpressionVB.Text = "VB";
            this.menuConvertToQueryExpressionVB.Click += new System.EventHandler(this.menuConvertToQueryExpressionVB_Click);
            // 
            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(808, 566);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "FetchXML Wizard";
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tabPageQuery.ResumeLayout(false);
            this.tabPageQuery.PerformLayout();
            this.tabPageFetchXml.ResumeLayout(false);
            this.tabPageFetchXml.PerformLayout();
            this.tabPageResult.ResumeLayout(false);
            this.tabPageResult.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageQuery;
        private System.Windows.Forms.TabPage tabPageResult;
        private System.Windows.Forms.TextBox ccFetchXml;
        private System.Windows.Forms.Label labelPageCount;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox ccPageCount;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox ccDistinct;
        private System.Windows.Forms.CheckBox ccAggregate;
        private FetchControl ccFetch;
        private System.Windows.Forms.TextBox ccResult;
        private System.Windows.Forms.TabPage tabPageFetchXml;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuShowTooltips;
        private System.Windows.Forms.ToolStripMenuItem menuUserName;
        private System.Windows.Forms.ToolStripMenuItem menuOpen;
        private System.Windows.Forms.ToolStripMenuItem menuSave;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem menuExit;
        private System.Windows.Forms.OpenFileDialog openQueryDialog;
        private System.Windows.Forms.SaveFileDialog saveQueryDialog;
        private System.Windows.Forms.ToolStripMenuItem menuSaveAs;
        private System.Windows.Forms.ToolStripMenuItem menuRecentFiles;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem menuQuery;
        private System.Windows.Forms.ToolStripMenuItem menuExecute;
        private System.Windows.Forms.ToolStripMenuItem menuEdit;
        private System.Windows.Forms.ToolStripMenuItem copyToClipboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuCopyToClipboardFormatted;
        private System.Windows.Forms.ToolStripMenuItem menuCopyToClipboardUnformatted;
        private System.Windows.Forms.ToolStripMenuItem parseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem createCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fetchXMLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem vBToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem queryExpressionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuConvertToQueryExpressionCSharp;
        private System.Windows.Forms.ToolStripMenuItem menuConvertToQueryExpressionVB;
    }
}
