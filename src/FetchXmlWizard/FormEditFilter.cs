/*
 * Small modal dialog for choosing whether a filter combines its conditions with AND or OR. The
 * constructor checks the radio button that matches the given filter type, and FilterType reads the
 * choice back from the radio buttons. The OK and Cancel buttons set the dialog result before
 * closing, which lets the caller tell a confirmed choice from a dismissed one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ralviro.CRM.Fetch;


namespace FetchXmlWizard {
	#region FormEditFilter
	public class FormEditFilter : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private RadioButton ccFilterAnd;
		private Label label1;
		private RadioButton ccFilterOr;
		private Button buttonCancel;
		private Button buttonOk;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditFilter));
			this.ccFilterAnd = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.ccFilterOr = new System.Windows.Forms.RadioButton();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ccFilterAnd
			// 
			this.ccFilterAnd.AutoSize = true;
			this.ccFilterAnd.Location = new System.Drawing.Point(80, 12);
			this.ccFilterAnd.Name = "ccFilterAnd";
			this.ccFilterAnd.Size = new System.Drawing.Size(46, 17);
			this.ccFilterAnd.TabIndex = 0;
			this.ccFilterAnd.TabStop = true;
			this.ccFilterAnd.Text = "AND";
			this.ccFilterAnd.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(62, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Filter Type:";
			// 
			// ccFilterOr
			// 
			this.ccFilterOr.AutoSize = true;
			this.ccFilterOr.Location = new System.Drawing.Point(132, 12);
			this.ccFilterOr.Name = "ccFilterOr";
			this.ccFilterOr.Size = new System.Drawing.Size(40, 17);
			this.ccFilterOr.TabIndex = 2;
			this.ccFilterOr.TabStop = true;
			this.ccFilterOr.Text = "OR";
			this.ccFilterOr.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(96, 43);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(15, 43);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 13;
			this.buttonOk.Text = "&OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// FormEditFilter
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(186, 78);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.ccFilterOr);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.ccFilterAnd);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormEditFilter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Filter Type";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Constructors
		public FormEditFilter(FetchFilterType filterType) {
			InitializeComponent();

			// Any filter type other than And selects OR.
			if (filterType == FetchFilterType.And) {
				ccFilterAnd.Checked = true;
			}
			else {
				ccFilterOr.Checked = true;
			}
		}
		#endregion

		#region Public Properties
		public FetchFilterType FilterType {
			get {
				// The two radio buttons share a container, so checking one clears the other;
				// whenever AND is unchecked the result is Or.
				return (ccFilterAnd.Checked) ? FetchFilterType.And : FetchFilterType.Or;
			}
		}
		#endregion

		/// <summary>
		/// Sets OK explicitly because buttonOk has no DialogResult set in the designer.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e) {
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
	}
	#endregion
}
