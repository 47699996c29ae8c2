/*
 * A dialog that edits a FetchColumnSet in place. The constructor lists the entity's attributes,
 * checks those already in the set, and selects one of three modes from it: all attributes, a
 * record count, or chosen attributes. OK writes the checked names, the mode and the alias back
 * into the same object, and Cancel leaves it as it was. The three mode radio buttons share one
 * handler that enables the controls each mode uses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FetchXmlWizard
{
    public class FormPickAttributes : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckedListBox ccAttributeList;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private MetadataService3.EntityMetadata _entityMetadata;
        private ralviro.CRM.Fetch.FetchColumnSet _columns;
        private System.Windows.Forms.Label labelAlias;
        private System.Windows.Forms.TextBox ccAlias;
        private System.Windows.Forms.RadioButton ccAllAttributes;
        private System.Windows.Forms.RadioButton ccAggregate;
        private System.Windows.Forms.RadioButton ccAttributes;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPickAttributes));
            this.ccAttributeList = new System.Windows.Forms.CheckedListBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelAlias = new System.Windows.Forms.Label();
            this.ccAlias = new System.Windows.Forms.TextBox();
            this.ccAllAttributes = new System.Windows.Forms.RadioButton();
            this.ccAggregate = new System.Windows.Forms.RadioButton();
            this.ccAttributes = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // ccAttributeList
            // 
            this.ccAttributeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccAttributeList.ColumnWidth = 160;
            this.ccAttributeList.FormattingEnabled = true;
            this.ccAttributeList.Location = new System.Drawing.Point(12, 92);
            this.ccAttributeList.Name = "ccAttributeList";
            this.ccAttributeList.Size = new System.Drawing.Size(317, 228);
            this.ccAttributeList.Sorted = true;
            this.ccAttributeList.TabIndex = 10;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(173, 357);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 100;
            this.buttonOk.Text = "&OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(254, 357);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 105;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelAlias
            // 
            this.labelAlias.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelAlias.AutoSize = true;
            this.labelAlias.Enabled = false;
            this.labelAlias.Location = new System.Drawing.Point(12, 333);
            this.labelAlias.Name = "labelAlias";
            this.labelAlias.Size = new System.Drawing.Size(33, 13);
            this.labelAlias.TabIndex = 15;
            this.labelAlias.Text = "Alias:";
            // 
            // ccAlias
            // 
            this.ccAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccAlias.Enabled = false;
            this.ccAlias.Location = new System.Drawing.Point(51, 330);
            this.ccAlias.Name = "ccAlias";
            this.ccAlias.Size = new System.Drawing.Size(278, 21);
            this.ccAlias.TabIndex = 16;
            // 
            // ccAllAttributes
            // 
            this.ccAllAttributes.AutoSize = true;
            this.ccAllAttributes.Location = new System.Drawing.Point(12, 12);
            this.ccAllAttributes.Name = "ccAllAttributes";
            this.ccAllAttributes.Size = new System.Drawing.Size(121, 17);
            this.ccAllAttributes.TabIndex = 0;
            this.ccAllAttributes.TabStop = true;
            this.ccAllAttributes.Text = "Return all attributes";
            this.ccAllAttributes.UseVisualStyleBackColor = true;
            this.ccAllAttributes.CheckedChanged += new System.EventHandler(this.AttributeMode_CheckedChanged);
            // 
            // ccAggregate
            // 
            this.ccAggregate.AutoSize = true;
            this.ccAggregate.Location = new System.Drawing.Point(12, 35);
            this.ccAggregate.Name = "ccAggregate";
            this.ccAggregate.Size = new System.Drawing.Size(269, 17);
            this.ccAggregate.TabIndex = 1;
            this.ccAggregate.TabStop = true;
            this.ccAggregate.Text = "Return the number of records instead of attributes";
            this.ccAggregate.UseVisualStyleBackColor = true;
            this.ccAggregate.CheckedChanged += new System.EventHandler(this.AttributeMode_CheckedChanged);
            // 
            // ccAttributes
            // 
            this.ccAttributes.AutoSize = true;
            this.ccAttributes.Location = new System.Drawing.Point(12, 58);
            this.ccAttributes.Name = "ccAttributes";
            this.ccAttributes.Size = new System.Drawing.Size(183, 17);
            this.ccAttributes.TabIndex = 2;
            this.ccAttributes.TabStop = true;
            this.ccAttributes.Text = "Specify the attributes to retrieve";
            this.ccAttributes.UseVisualStyleBackColor = true;
            this.ccAttributes.CheckedChanged += new System.EventHandler(this.AttributeMode_CheckedChanged);
            // 
            // FormPickAttributes
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(341, 392);
            this.Controls.Add(this.ccAttributes);
            this.Controls.Add(this.ccAggregate);
            this.Controls.Add(this.ccAllAttributes);
            this.Controls.Add(this.ccAlias);
            this.Controls.Add(this.labelAlias);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.ccAttributeList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormPickAttributes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Pick Attributes";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// entityMetadata must not be null, since its attributes are enumerated. allowAggregate
        /// only disables the count option.
        /// </summary>
        public FormPickAttributes(MetadataService3.EntityMetadata entityMetadata, ralviro.CRM.Fetch.FetchColumnSet columns, bool allowAggregate)
        {
            if (columns == null)
                throw new ArgumentNullException("columns");

            _columns = columns;
            _entityMetadata = entityMetadata;

            InitializeComponent();

            ccAttributeList.Items.Clear();
            foreach (MetadataService3.AttributeMetadata attrMeta in entityMetadata.Attributes)
            {
                // Attributes with AttributeOf set are left out. Items are added as plain name
                // strings, which buttonOk_Click relies on when it casts them.
                if (attrMeta.AttributeOf == null)
                {
                    bool check = _columns.Contains(attrMeta.Name);
                    ccAttributeList.Items.Add(attrMeta.Name, check);
                }
            }

            // AllColumns wins over a Count aggregate when both are set. Checking a radio button
            // raises AttributeMode_CheckedChanged, which sets the initial enabled state of the
            // list and the alias.
            if (_columns.AllColumns)
                ccAllAttributes.Checked = true;
            else
                if (_columns.Aggregate == ralviro.CRM.Fetch.FetchAggregate.Count)
                    ccAggregate.Checked = true;
                else
                    ccAttributes.Checked = true;

            ccAlias.Text = _columns.Alias;

            if (!allowAggregate)
                ccAggregate.Enabled = false;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            List<string> names = new List<string>();

            // Checked names are collected in every mode, so they are stored in Columns even when
            // all attributes or a count is chosen.
            foreach (string name in ccAttributeList.CheckedItems)
            {
                names.Add(name);
            }


            // A count with no attribute checked falls back to the entity's primary key, so the
            // column set is not left empty.
            if (names.Count == 0 && ccAggregate.Checked)
                names.Add(_entityMetadata.PrimaryKey);
            
            names.Sort();

            StringCollection sc = new StringCollection();
            sc.AddRange(names.ToArray());
            _columns.Columns = sc;

            _columns.AllColumns = ccAllAttributes.Checked;
            _columns.Aggregate = ccAggregate.Checked ? ralviro.CRM.Fetch.FetchAggregate.Count : ralviro.CRM.Fetch.FetchAggregate.None;
            _columns.Alias = ccAlias.Text.Trim();
            // An aggregate always gets an alias: a blank or whitespace-only entry becomes "count".
            if (ccAggregate.Checked && _columns.Alias.Length == 0)
                _columns.Alias = "count";

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The list can be used only in the specify-attributes mode, and the alias only in count
        /// mode.
        /// </summary>
        private void AttributeMode_CheckedChanged(object sender, EventArgs e)
        {
            ccAttributeList.Enabled = ccAttributes.Checked;
            ccAlias.Enabled = ccAggregate.Checked;
            labelAlias.Enabled = ccAggregate.Checked;
        }
    }
}
