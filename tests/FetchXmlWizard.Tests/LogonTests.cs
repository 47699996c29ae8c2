/*
 * Checks logon in both outcomes. A correct logon shows the user's full name in the menu and loads
 * entity metadata into the tree control. A wrong password reports the error in an ExceptionBox and
 * leaves the dialog open with no FetchService.
 */
using System;
using System.Windows.Forms;
using Xunit;
using static FetchXmlWizard.Tests.TestUtil;

namespace FetchXmlWizard.Tests
{
    public class LogonTests
    {
        [Fact]
        public void LogonShowsUserNameAndLoadsMetadata()
        {
            Form1 form = LoggedOnForm();

            Assert.Equal("Anna Admin", Get<ToolStripMenuItem>(form, "menuUserName").Text);
            Assert.Contains(Get<FetchControl>(form, "ccFetch").Metadata.Entities, e => e.Name == "account");
        }

        [Fact]
        public void WrongPasswordShowsErrorAndKeepsDialogOpen()
        {
            using (FormLogon logon = new FormLogon())
            {
                // OK stays disabled while the server name box is empty.
                Get<TextBox>(logon, "textBoxCrmServerName").Text = "";
                Assert.False(Get<Button>(logon, "buttonOk").Enabled);

                string error = null;
                bool openAfterError = false;
                WhenDialog<FormLogon>(l =>
                {
                    // The error box opens during LogOn's OK click, so its answer must be scheduled
                    // here, inside the logon dialog's handler and before LogOn.
                    WhenDialog<ExceptionBox>(box =>
                    {
                        error = Get<Label>(box, "labelMessage").Text;
                        Click(box, "buttonOk");
                    });
                    LogOn(l, "wrong");
                    openAfterError = l.Visible && l.FetchService == null;
                    Click(l, "buttonCancel");
                });
                Assert.Equal(DialogResult.Cancel, logon.ShowDialog());
                ThrowDialogError();
                // The message includes the web exception's status, ProtocolError, for the rejected
                // credentials.
                Assert.Contains(":Status: ProtocolError", error);
                Assert.True(openAfterError);
            }
        }
    }
}
