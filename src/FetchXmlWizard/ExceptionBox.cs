/*
 * Modal dialog showing an exception's message, with a section that can be toggled to hold the
 * exception's full ToString text. The static Show methods create the dialog, run it modally over
 * the owner and dispose it once it closes. The constructor builds the message, sizes the message
 * label to the measured text and places the details controls beneath it. AdjustDialogHeight then
 * lays out the divider, the buttons and the form height for the current details state, and the
 * Details button flips that state and runs the layout again.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Net;

namespace FetchXmlWizard {
	public class ExceptionBox : System.Windows.Forms.Form {
		private System.Windows.Forms.Label labelMessage;
		private System.Windows.Forms.Label labelHeader;
		private System.Windows.Forms.Label labelMessageTextHeader;
		private System.Windows.Forms.Button buttonDetails;
		private System.Windows.Forms.Button buttonOk;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label labelDivider;
		private System.Windows.Forms.Label labelDetailsHeader;
		private System.Windows.Forms.TextBox textBoxException;

    public static void Show(Form owner, Exception exception) {
      Show(owner, exception, null);
    }

    /// <summary>
    /// A null or empty headerText keeps the header text set by the designer.
    /// </summary>
    public static void Show(Form owner, Exception exception, string headerText) {
      ExceptionBox exceptionBox = new ExceptionBox(owner, exception, headerText);
      exceptionBox.ShowDialog(owner);
      exceptionBox.Dispose();
    }

    private Exception exception;
    private bool showDetails;

    private ExceptionBox(Form owner, Exception exception, string headerText) {
			InitializeComponent();

      // The title copies the owner's title, and is empty when no owner is given.
      Text = (owner != null) ? owner.Text : string.Empty;

      this.exception = exception;

      if (headerText != null && headerText != string.Empty) {
        labelHeader.Text = headerText;
      }

      string message = exception.Message;
      if (exception is SoapException && ((SoapException)exception).Detail != null) {
        // A SOAP fault carries the server's error in Detail, so its inner XML is appended to the
        // message; a fault without one shows its message alone.
        message += "\r\n:Details: " + ((SoapException)exception).Detail.InnerXml;
      }
      else if (exception is WebException) { 
        // A WebException gets its Status value appended; any other exception keeps its message
        // alone.
        message += "\r\n:Status: " + ((WebException)exception).Status;
      }

      Graphics graphics = CreateGraphics();
      SizeF sizeMessage = graphics.MeasureString(message, labelMessage.Font, labelMessage.Width);
      graphics.Dispose();
      // The height is padded by 8 and then rounded down to a multiple of 8 by the shifts: a
      // measured height of 37 becomes 45, then 40, and the label becomes 56 tall.
      int messageHeight = (Convert.ToInt32(sizeMessage.Height) + 8);
      messageHeight = (messageHeight >> 3) << 3;
      labelMessage.Height = messageHeight + 16;

      // Each offset subtracts 24, so a 24-tall label leaves these controls at 112 and 136, while a
      // 56-tall label moves them to 144 and 168.
      labelDetailsHeader.Top = 112 + labelMessage.Height - 24;
			textBoxException.Top = 136 + labelMessage.Height - 24;

      labelMessage.Text = message;
      textBoxException.Text = exception.ToString();

      // Must follow the label sizing above, because every position it sets is derived from
      // labelMessage.Height.
      AdjustDialogHeight();
      buttonOk.Focus();
		}
 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionBox));
			this.labelMessage = new System.Windows.Forms.Label();
			this.labelHeader = new System.Windows.Forms.Label();
			this.labelMessageTextHeader = new System.Windows.Forms.Label();
			this.buttonDetails = new System.Windows.Forms.Button();
			this.labelDivider = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.labelDetailsHeader = new System.Windows.Forms.Label();
			this.textBoxException = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelMessage
			// 
			resources.ApplyResources(this.labelMessage, "labelMessage");
			this.labelMessage.MaximumSize = new System.Drawing.Size(456, 400);
			this.labelMessage.Name = "labelMessage";
			// 
			// labelHeader
			// 
			resources.ApplyResources(this.labelHeader, "labelHeader");
			this.labelHeader.Name = "labelHeader";
			// 
			// labelMessageTextHeader
			// 
			resources.ApplyResources(this.labelMessageTextHeader, "labelMessageTextHeader");
			this.labelMessageTextHeader.Name = "labelMessageTextHeader";
			// 
			// buttonDetails
			// 
			this.buttonDetails.Cursor = System.Windows.Forms.Cursors.Hand;
			resources.ApplyResources(this.buttonDetails, "buttonDetails");
			this.buttonDetails.Name = "buttonDetails";
			this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
			// 
			// labelDivider
			// 
			this.labelDivider.BackColor = System.Drawing.SystemColors.WindowText;
			resources.ApplyResources(this.labelDivider, "labelDivider");
			this.labelDivider.Name = "labelDivider";
			// 
			// buttonOk
			// 
			this.buttonOk.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonOk, "buttonOk");
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// labelDetailsHeader
			// 
			resources.ApplyResources(this.labelDetailsHeader, "labelDetailsHeader");
			this.labelDetailsHeader.Name = "labelDetailsHeader";
			// 
			// textBoxException
			// 
			resources.ApplyResources(this.textBoxException, "textBoxException");
			this.textBoxException.Name = "textBoxException";
			this.textBoxException.ReadOnly = true;
			// 
			// ExceptionBox
			// 
			this.AcceptButton = this.buttonOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.buttonOk;
			this.Controls.Add(this.textBoxException);
			this.Controls.Add(this.labelDetailsHeader);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.labelDivider);
			this.Controls.Add(this.buttonDetails);
			this.Controls.Add(this.labelMessageTextHeader);
			this.Controls.Add(this.labelHeader);
			this.Controls.Add(this.labelMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormException";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

    private void AdjustDialogHeight() {
      // Showing the details adds 186 pixels to the form and moves the divider and the buttons
      // below the exception text box.
      int heightAddition = showDetails ? 186 : 0;
      this.Height = 190 + labelMessage.Height - 24 + heightAddition;
      labelDivider.Top = 104 + labelMessage.Height - 24 + heightAddition;
      buttonDetails.Top = 120 + labelMessage.Height - 24 + heightAddition;
      buttonOk.Top = buttonDetails.Top;
      labelDetailsHeader.Visible = showDetails;
      textBoxException.Visible = showDetails;
    }

    private void buttonDetails_Click(object sender, System.EventArgs e) {
      showDetails = !showDetails;
      AdjustDialogHeight();
    }

    private void buttonOk_Click(object sender, System.EventArgs e) {
      // The designer gives this button DialogResult Cancel; this handler replaces it with OK
      // before closing.
      this.DialogResult = DialogResult.OK;
      this.Close();
    }
  }
}
