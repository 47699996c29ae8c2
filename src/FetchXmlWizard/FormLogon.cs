/*
 * A logon dialog that builds web service proxies for a CRM server and checks the credentials
 * before closing. The constructor fills the fields from UserSettings. OK runs Logon, which sets up
 * the fetch proxy and queries the calling user's record to prove the connection works. It then
 * creates the metadata proxy with the same credentials and copies the entered values back into
 * UserSettings. After an OK result, callers read FetchService, CrmMetadataService and the user id
 * and name.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;

namespace FetchXmlWizard
{
	public class FormLogon : System.Windows.Forms.Form
	{
        private System.ComponentModel.Container components;

        /// <summary>
        /// Reset to null on failure, so a non-null value means the last Logon returned true.
        /// </summary>
        private ralviro.CRM.Fetch.FetchService _fetchService = null;
        private MetadataService3.MetadataService _crmMetadataService = null;
        private System.Guid _systemUserId = Guid.Empty;
        private string _systemUserName = null;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.TextBox textBoxCrmServerName;
        private System.Windows.Forms.TextBox textBoxUserName;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxDomain;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxSavePassword;
        private System.Windows.Forms.CheckBox checkBoxUseSecureHttp;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLogon));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonOk = new System.Windows.Forms.Button();
            this.textBoxCrmServerName = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxDomain = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxSavePassword = new System.Windows.Forms.CheckBox();
            this.checkBoxUseSecureHttp = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // textBoxCrmServerName
            // 
            resources.ApplyResources(this.textBoxCrmServerName, "textBoxCrmServerName");
            this.textBoxCrmServerName.Name = "textBoxCrmServerName";
            this.textBoxCrmServerName.TextChanged += new System.EventHandler(this.textBoxCrmServerName_TextChanged);
            // 
            // textBoxUserName
            // 
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            // 
            // textBoxPassword
            // 
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            // 
            // textBoxDomain
            // 
            resources.ApplyResources(this.textBoxDomain, "textBoxDomain");
            this.textBoxDomain.Name = "textBoxDomain";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxSavePassword
            // 
            resources.ApplyResources(this.checkBoxSavePassword, "checkBoxSavePassword");
            this.checkBoxSavePassword.Name = "checkBoxSavePassword";
            this.checkBoxSavePassword.UseVisualStyleBackColor = true;
            // 
            // checkBoxUseSecureHttp
            // 
            resources.ApplyResources(this.checkBoxUseSecureHttp, "checkBoxUseSecureHttp");
            this.checkBoxUseSecureHttp.Name = "checkBoxUseSecureHttp";
            this.checkBoxUseSecureHttp.UseVisualStyleBackColor = true;
            // 
            // FormLogon
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.checkBoxUseSecureHttp);
            this.Controls.Add(this.checkBoxSavePassword);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.textBoxDomain);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.textBoxCrmServerName);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLogon";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        public FormLogon()
        {
            InitializeComponent();

            textBoxCrmServerName.Text = UserSettings.Instance.CrmServer;
            checkBoxUseSecureHttp.Checked = UserSettings.Instance.UseSecureConnection;
            textBoxUserName.Text = UserSettings.Instance.UserName;
            textBoxDomain.Text = UserSettings.Instance.Domain;
            // The password box is filled only when saving was chosen. The Password getter also
            // yields an empty string otherwise.
            if (UserSettings.Instance.IsPasswordSaved)
            {
                textBoxPassword.Text = UserSettings.Instance.Password;
                checkBoxSavePassword.Checked = true;
            }
        }

        private bool Logon()
        {
            // The form is disabled and pending messages are processed so the disabled state paints
            // before the blocking web calls. On success the form stays disabled because the dialog
            // then closes; on failure it is re-enabled below.
            Enabled = false;
            Application.DoEvents();
                            
            try
            {
                String protocol;
                if (checkBoxUseSecureHttp.Checked)
                {
                    // The callback is set on ServicePointManager, so it governs every later HTTPS
                    // connection in the process, not only these services.
                    ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(FormLogon.TrustAllCertificateCallback);
                    protocol = "https";
                }
                else
                    protocol = "http";

                _fetchService = new ralviro.CRM.Fetch.FetchService();
                _fetchService.Url = String.Format("{0}://{1}/mscrmservices/2006/crmservice.asmx", protocol, textBoxCrmServerName.Text);
                // An empty user name makes the proxy use the current Windows identity, and the
                // password and domain boxes are then ignored.
                if (textBoxUserName.Text.Length > 0)
                    _fetchService.Credentials = new NetworkCredential(textBoxUserName.Text, textBoxPassword.Text, textBoxDomain.Text);
                else
                    _fetchService.Credentials = CredentialCache.DefaultCredentials;

                ralviro.CRM.Fetch.FetchStatement fetch = new ralviro.CRM.Fetch.FetchStatement();
                fetch.Entity = new ralviro.CRM.Fetch.FetchEntity("systemuser");
                fetch.Entity.Filter = new ralviro.CRM.Fetch.FetchFilter(ralviro.CRM.Fetch.FetchFilterType.And);
                // The EqualUserId operator makes the query select the systemuser record of whoever
                // authenticated. A successful answer therefore both checks the credentials and
                // yields that user's id and full name.
                ralviro.CRM.Fetch.FetchCondition condition = new ralviro.CRM.Fetch.FetchCondition("systemuserid");
                condition.ConditionOperator = ralviro.CRM.Fetch.FetchConditionOperator.EqualUserId;
                fetch.Entity.Filter.Conditions.Add(condition);
                fetch.Entity.Columns = new ralviro.CRM.Fetch.FetchColumnSet("systemuserid", "fullname");

                ralviro.CRM.Fetch.CrmEntityCollection records = _fetchService.RetrieveMultiple(fetch.ToString());
                // Only the first record is read. An exception here or in any call above skips to
                // the catch, which shows it and returns false.
                _systemUserId = new Guid(records[0]["systemuserid"].ToString());
                _systemUserName = records[0]["fullname"].ToString();

                _crmMetadataService = new FetchXmlWizard.MetadataService3.MetadataService();
                _crmMetadataService.Url = String.Format("{0}://{1}/mscrmservices/2006/metadataservice.asmx", protocol, textBoxCrmServerName.Text);
                _crmMetadataService.PreAuthenticate = true;
                // Reuses the credentials chosen for the fetch proxy so both services authenticate
                // as the same user.
                _crmMetadataService.Credentials = _fetchService.Credentials;

                // Settings change only in memory here and reach the registry when
                // UserSettings.Save is called. They are written only after the query succeeded, so
                // a failed attempt leaves them untouched. The password is stored as empty unless
                // saving was requested.
                UserSettings.Instance.CrmServer = textBoxCrmServerName.Text;
                UserSettings.Instance.UseSecureConnection = checkBoxUseSecureHttp.Checked;
                UserSettings.Instance.UserName = textBoxUserName.Text;
                UserSettings.Instance.Domain = textBoxDomain.Text;
                UserSettings.Instance.IsPasswordSaved = checkBoxSavePassword.Checked;
                UserSettings.Instance.Password = checkBoxSavePassword.Checked ? textBoxPassword.Text : string.Empty;

                return true;
            }
            catch (Exception e)
            {
                _fetchService = null;
                ExceptionBox.Show(this, e);
            }

            Enabled = true;

            return false;
        }

        /// <summary>
        /// Accepts a server certificate only when no SSL policy errors were reported, so a
        /// certificate with any validation error is rejected.
        /// </summary>
        public static bool TrustAllCertificateCallback (Object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // DialogResult is set only after a successful logon, so a failed attempt keeps the
            // dialog open for another try.
            if (this.Logon())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        public ralviro.CRM.Fetch.FetchService FetchService
        {
            get { return _fetchService; }
        }

        public MetadataService3.MetadataService CrmMetadataService
        {
            get { return _crmMetadataService; }
        }

        /// <summary>
        /// Reads the check box at the moment of the call, which may differ from the state the last
        /// Logon used.
        /// </summary>
        public string Protocol
        {
            get
            {
                if (!checkBoxUseSecureHttp.Checked)
                    return "http";
                else
                    return "https";
            }
        }

        public string ServerName
        {
            get { return textBoxCrmServerName.Text.Trim(); }
        }

        public Guid SystemUserId
        {
            get { return _systemUserId; }
        }

        public string SystemUserName
        {
            get { return _systemUserName; }
        }

        /// <summary>
        /// OK is enabled only when the server box holds text other than whitespace. This runs on
        /// every change to that box, including the prefill in the constructor when it changes the
        /// text.
        /// </summary>
        private void EnableOkButton()
        {
            buttonOk.Enabled =
                (textBoxCrmServerName.Text.Trim().Length > 0);
        }

        private void textBoxConnectionString_TextChanged(object sender, EventArgs e)
        {
            EnableOkButton();
        }

        private void textBoxCrmServerName_TextChanged(object sender, EventArgs e)
        {
            EnableOkButton();
        }
    }

}
