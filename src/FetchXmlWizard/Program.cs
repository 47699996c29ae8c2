/*
 * Runs the main form, shows any escaping exception in ExceptionBox and saves user settings whether
 * the run ends normally or fails.
 */
using System.Windows.Forms;
using System;

namespace FetchXmlWizard
{
	internal static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			try
			{
				Application.Run(new Form1());
			}
			catch (Exception ex)
			{
				ExceptionBox.Show(null, ex);
			}
			finally
			{
				UserSettings.Instance.Save();
			}
		}
	}
}
