namespace FetchXmlWizard
{
    partial class FormEditCondition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditCondition));
            this.label1 = new System.Windows.Forms.Label();
            this.ccConditionList = new System.Windows.Forms.ComboBox();
            this.labelCondition = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.labelValues = new System.Windows.Forms.Label();
            this.ccValues = new System.Windows.Forms.TextBox();
            this.buttonPick = new System.Windows.Forms.Button();
            this.ccAttributeList = new AttributeComboBox(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Attribute:";
            // 
            // ccConditionList
            // 
            this.ccConditionList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ccConditionList.Enabled = false;
            this.ccConditionList.FormattingEnabled = true;
            this.ccConditionList.Location = new System.Drawing.Point(72, 39);
            this.ccConditionList.MaxDropDownItems = 20;
            this.ccConditionList.Name = "ccConditionList";
            this.ccConditionList.Size = new System.Drawing.Size(268, 21);
            this.ccConditionList.Sorted = true;
            this.ccConditionList.TabIndex = 2;
            this.ccConditionList.SelectedIndexChanged += new System.EventHandler(this.ccConditionList_SelectedIndexChanged);
            // 
            // labelCondition
            // 
            this.labelCondition.AutoSize = true;
            this.labelCondition.Enabled = false;
            this.labelCondition.Location = new System.Drawing.Point(12, 42);
            this.labelCondition.Name = "labelCondition";
            this.labelCondition.Size = new System.Drawing.Size(56, 13);
            this.labelCondition.TabIndex = 3;
            this.labelCondition.Text = "Condition:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(516, 297);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 110;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Enabled = false;
            this.buttonOk.Location = new System.Drawing.Point(435, 297);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 105;
            this.buttonOk.Text = "&OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // labelValues
            // 
            this.labelValues.AutoSize = true;
            this.labelValues.Enabled = false;
            this.labelValues.Location = new System.Drawing.Point(12, 69);
            this.labelValues.Name = "labelValues";
            this.labelValues.Size = new System.Drawing.Size(50, 13);
            this.labelValues.TabIndex = 15;
            this.labelValues.Text = "Value(s):";
            // 
            // ccValues
            // 
            this.ccValues.AcceptsReturn = true;
            this.ccValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccValues.Location = new System.Drawing.Point(72, 66);
            this.ccValues.Multiline = true;
            this.ccValues.Name = "ccValues";
            this.ccValues.Size = new System.Drawing.Size(519, 225);
            this.ccValues.TabIndex = 16;
            this.ccValues.TextChanged += new System.EventHandler(this.ccValues_TextChanged);
            // 
            // buttonPick
            // 
            this.buttonPick.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPick.Enabled = false;
            this.buttonPick.Location = new System.Drawing.Point(72, 297);
            this.buttonPick.Name = "buttonPick";
            this.buttonPick.Size = new System.Drawing.Size(75, 23);
            this.buttonPick.TabIndex = 100;
            this.buttonPick.Text = "&Pick";
            this.buttonPick.UseVisualStyleBackColor = true;
            this.buttonPick.Click += new System.EventHandler(this.buttonPick_Click);
            // 
            // ccAttributeList
            // 
            this.ccAttributeList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ccAttributeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ccAttributeList.FormattingEnabled = true;
            this.ccAttributeList.HasEmptyOption = true;
            this.ccAttributeList.Location = new System.Drawing.Point(72, 12);
            this.ccAttributeList.MaxDropDownItems = 20;
            this.ccAttributeList.Name = "ccAttributeList";
            this.ccAttributeList.SelectedAttributeMetadata = null;
            this.ccAttributeList.SelectedAttributeName = null;
            this.ccAttributeList.Size = new System.Drawing.Size(519, 21);
            this.ccAttributeList.Sorted = true;
            this.ccAttributeList.TabIndex = 0;
            this.ccAttributeList.SelectedIndexChanged += new System.EventHandler(this.ccAttributeList_SelectedIndexChanged);
            // 
            // FormEditCondition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(603, 332);
            this.Controls.Add(this.buttonPick);
            this.Controls.Add(this.ccValues);
            this.Controls.Add(this.labelValues);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelCondition);
            this.Controls.Add(this.ccConditionList);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ccAttributeList);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormEditCondition";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Specify Condition";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private AttributeComboBox ccAttributeList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ccConditionList;
        private System.Windows.Forms.Label labelCondition;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Label labelValues;
        private System.Windows.Forms.TextBox ccValues;
        private System.Windows.Forms.Button buttonPick;
    }
}
