/*
 * Lists a picklist attribute's options in a check list, checking those whose value as text is
 * already in the given list. The ItemCheck handler keeps at most one option checked unless
 * multiple selection is on, and the OK handler writes the checked options back to the list as
 * strings.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using FetchXmlWizard.MetadataService3;

namespace FetchXmlWizard {
	#region FormSelectPicklistOption
	/// <summary>
	/// Modal dialog that picks options of a picklist attribute. OK replaces the contents of the
	/// values list it was given with the chosen option values; Cancel leaves the list alone.
	/// </summary>
	public class FormSelectPicklistOption : System.Windows.Forms.Form {
		private System.ComponentModel.Container components = null;
		private CheckedListBox ccOptions;
		private Button buttonCancel;
		private Button buttonOk;

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Forms Designer generated code
		private void InitializeComponent() {
			this.ccOptions = new System.Windows.Forms.CheckedListBox();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// ccOptions
			// 
			this.ccOptions.CheckOnClick = true;
			this.ccOptions.FormattingEnabled = true;
			this.ccOptions.Location = new System.Drawing.Point(12, 12);
			this.ccOptions.Name = "ccOptions";
			this.ccOptions.Size = new System.Drawing.Size(268, 212);
			this.ccOptions.TabIndex = 0;
			this.ccOptions.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ccOptions_ItemCheck);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(205, 236);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(124, 236);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 13;
			this.buttonOk.Text = "&OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// FormSelectPicklistOption
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 271);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.ccOptions);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSelectPicklistOption";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Option";
			this.ResumeLayout(false);

		}
		#endregion

		private class OptionItem {
			public Option Option;

			public override string ToString() {
				return string.Format("{0} ({1})", Option.Description, Option.OptionValue);
			}
		}

		private bool _multiSelect;
		private ArrayList _values;

		#region Constructors
		public FormSelectPicklistOption(PicklistAttributeMetadata picklistAttributeMetadata, bool multiSelect, ArrayList values) {
			InitializeComponent();

			_values = values;
			foreach (Option option in picklistAttributeMetadata.Options) {
				OptionItem item = new OptionItem();
				item.Option = option;
				// Values are compared as strings, so the list must hold "3", not the number 3, for
				// option value 3 to start checked.
				ccOptions.Items.Add(item, values.Contains(option.OptionValue.ToString()));
			}
			// Set after the items are in, so preset values are all checked even in single mode.
			_multiSelect = multiSelect;
		}
		#endregion

		private void ccOptions_ItemCheck(object sender, ItemCheckEventArgs e) {
			// With one option allowed, checking an option unchecks the others.
			if (!_multiSelect && e.NewValue == CheckState.Checked) {
				// CheckedIndices is copied first because unchecking items changes it during the
				// loop. ItemCheck fires before e.Index takes its new state, and the index test
				// leaves the item being checked alone.
				foreach (int index in new ArrayList(ccOptions.CheckedIndices)) {
					if (index != e.Index) {
						ccOptions.SetItemChecked(index, false);
					}
				}
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e) {
			// The list is emptied and refilled in the order the options are shown.
			_values.Clear();
			foreach (OptionItem item in ccOptions.CheckedItems) {
				_values.Add(item.Option.OptionValue.ToString());
			}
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
