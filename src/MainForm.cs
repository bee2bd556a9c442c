/*
 * Fills two hidden lists whose blank entries pad each text to its index, such as 21, 25, 35, 70
 * and 71.
 */
using System;
using System.Windows.Forms;

namespace BulkEmailsSender
{
	/// <summary>
	/// The program's main form. Its alert lists hold the texts that the other windows show, read by
	/// index.
	/// </summary>
	public class MainForm : Form
	{
		public ListBox lstAlertBox;
		public ListBox lstAlertSys;

		public MainForm()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lstAlertBox = new ListBox();
			this.lstAlertSys = new ListBox();
			this.SuspendLayout();
			this.lstAlertBox.Items.AddRange(new object[72]
			{
				"", "", "", "", "", "", "", "", "", "",
				"OK",
				"Yes",
				"No",
				"", "", "", "", "", "", "", "",
				"The test message was sent successfully.",
				"", "", "",
				"An error occurred: ",
				" Please check the settings and try again.",
				"", "", "", "", "", "", "", "",
				"Please fill in every field.",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "", "", "", "", "", "", "",
				"", "", "", "",
				"This is a test message. Your sender account is set up correctly.",
				"Do you really want to delete this account?"
			});
			this.lstAlertBox.Name = "lstAlertBox";
			this.lstAlertBox.Visible = false;
			this.lstAlertSys.Items.AddRange(new object[11]
			{
				"", "", "", "", "", "", "", "", "", "",
				"The e-mail address is not valid."
			});
			this.lstAlertSys.Name = "lstAlertSys";
			this.lstAlertSys.Visible = false;
			this.Controls.Add((Control)this.lstAlertBox);
			this.Controls.Add((Control)this.lstAlertSys);
			this.Name = "MainForm";
			this.ResumeLayout(false);
		}
	}
}
