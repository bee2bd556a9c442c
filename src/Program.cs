using System;
using System.IO;
using System.Windows.Forms;

namespace BulkEmailsSender
{
	internal static class Program
	{
		/// <summary>
		/// Makes the storage folders the account manager reads, puts the shipped provider presets
		/// there when none are present, and opens the account manager.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			string storage = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage";
			Directory.CreateDirectory(storage + "\\Fromaccounts");
			if (!File.Exists(storage + "\\servers.xml"))
				File.Copy(Path.Combine(Application.StartupPath, "servers.xml"), storage + "\\servers.xml");

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FromAccountManager(new MainForm()));
		}
	}
}
