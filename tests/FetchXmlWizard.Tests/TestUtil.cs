using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true, MaxParallelThreads = -1)]

namespace FetchXmlWizard.Tests
{
    /// <summary>
    /// Reaches the forms' private members as a user's clicks would, and answers modal dialogs.
    /// The stand-in runs at CRM_SERVER (default localhost:5555) with the users of its crmdata.xml.
    /// </summary>
    static class TestUtil
    {
        public static readonly string Server = Environment.GetEnvironmentVariable("CRM_SERVER") ?? "localhost:5555";

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            FieldInfo f = null;
            for (; f == null && t != null; t = t.BaseType)
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            try
            {
                return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public static void Click(Form form, string button)
        {
            Get<Button>(form, button).PerformClick();
        }

        private static Exception DialogError;

        public static void ThrowDialogError()
        {
            Exception e = DialogError;
            DialogError = null;
            if (e != null)
                throw new Exception("In the dialog: " + e.Message, e);
        }

        /// <summary>
        /// Runs act on the next modal dialog of type T once it shows; act must close it.
        /// </summary>
        public static Timer WhenDialog<T>(Action<T> act) where T : Form
        {
            Form[] shown = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
            DateTime deadline = DateTime.Now.AddSeconds(20);
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible && f.Modal && !shown.Contains(f));
                if (form == null && DateTime.Now > deadline)
                {
                    // No dialog to answer: fail the test instead of leaving a modal loop open.
                    timer.Stop();
                    DialogError = new TimeoutException("No " + typeof(T).Name + " was shown.");
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
                        open.Close();
                }
                else if (form != null)
                {
                    timer.Stop();
                    try
                    {
                        act(form);
                    }
                    catch (Exception e)
                    {
                        // A failure inside the dialog closes it and fails the test once it returns.
                        DialogError = e;
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Fills the logon dialog with the stand-in's administrator and presses OK.
        /// </summary>
        public static void LogOn(FormLogon logon, string password = "pass@word1")
        {
            Get<TextBox>(logon, "textBoxCrmServerName").Text = Server;
            Get<TextBox>(logon, "textBoxUserName").Text = "admin";
            Get<TextBox>(logon, "textBoxPassword").Text = password;
            Get<TextBox>(logon, "textBoxDomain").Text = "CONTOSO";
            Timer unexpected = password == "pass@word1" ? WhenDialog<ExceptionBox>(box => { throw new Exception(Get<Label>(box, "labelMessage").Text); }) : null;
            Click(logon, "buttonOk");
            if (unexpected != null)
                unexpected.Stop();
        }

        /// <summary>
        /// The main window as Program starts it, logged on to the stand-in.
        /// </summary>
        public static Form1 LoggedOnForm()
        {
            Form1 form = new Form1();
            WhenDialog<FormLogon>(logon => LogOn(logon));
            Call(form, "Form1_Shown", form, EventArgs.Empty);
            ThrowDialogError();
            return form;
        }

        /// <summary>
        /// Opens the query tree's right-click menu on a node and clicks the item with that text.
        /// </summary>
        public static void MenuClick(FetchControl tree, TreeNode node, string text)
        {
            ContextMenuStrip menu = (ContextMenuStrip)Call(tree, "CreateContextMenu", node);
            menu.Items.OfType<ToolStripItem>().First(i => i.Text == text).PerformClick();
            ThrowDialogError();
        }

        /// <summary>
        /// Chooses an item in one of the menu's pickers (Select Entity, Add Order).
        /// </summary>
        public static void MenuPick(FetchControl tree, TreeNode node, string menu, string item)
        {
            ContextMenuStrip strip = (ContextMenuStrip)Call(tree, "CreateContextMenu", node);
            ToolStripMenuItem sub = strip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == menu);
            ToolStripComboBox combo = (ToolStripComboBox)sub.DropDownItems[0];
            combo.SelectedItem = combo.Items.Cast<object>().First(o => o.ToString().StartsWith(item));
        }
    }
}
