/*
 * Drives the account manager window through its buttons, fields and list on the UI thread that
 * WindowTest.Run starts. It checks both the controls and the account XML files in the Accounts
 * folder. Each test gets a new, empty data folder, so the WriteAccount calls made before Run
 * decide which accounts the window lists when it opens. Message boxes are answered through Answer,
 * which clicks a box button by its left-to-right index. Their texts are compared with entries of
 * the main form's alert lists, read by index.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BulkEmailsSender.Tests
{
	public class FromAccountManagerTests : WindowTest
	{
		[Fact]
		public void OpeningListsEveryAccountFileAndShowsANewGmailAccount()
		{
			this.WriteAccount("first", 25);
			this.WriteAccount("second", 25);
			this.Run(() =>
			{
				ListView list = this.Get<ListView>("lstAccounts");
				// The first column must number the rows from 1. The name and status pairs are
				// sorted before comparing, so the order in which the files are listed does not
				// matter.
				Assert.Equal(new[] { "1", "2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
				Assert.Equal(new[] { "first Not checked", "second Not checked" },
					list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).OrderBy(s => s));
				// panel5 must hold one button per account, labelled with its name; later tests
				// click these buttons through Get by that name.
				Assert.Equal(new[] { "first", "second" }, this.Get<Panel>("panel5").Controls.Cast<Control>().Select(b => b.Text).OrderBy(s => s));
				Assert.Equal("", this.Get<TextBox>("txtboxaccountname").Text);
				Assert.Equal("smtp.gmail.com", this.Get<TextBox>("txtboxsmtpserver").Text);
				Assert.Equal("587", this.Get<TextBox>("txtboxsmtpport").Text);
				Assert.Equal("500", this.Get<TextBox>("txtemailprday").Text);
				Assert.Equal("3600", this.Get<ComboBox>("combosec").Text);
				// Delete stays hidden until an account is loaded, and AnAccountsButtonOrRowLoadsIt
				// checks that it shows afterwards.
				Assert.False(this.Get<Button>("btndelete").Visible);
			});
		}

		[Fact]
		public void EachProviderButtonAppliesItsPreset()
		{
			this.Run(() =>
			{
				XmlDocument presets = new XmlDocument();
				// servers.xml sits in Storage, one folder above Accounts, where the WindowTest
				// constructor copied it.
				presets.Load(Path.Combine(this.Accounts, "..", "servers.xml"));
				foreach (string provider in new[] { "Gmail", "Yahoo", "Hotmail", "Lycos", "AOL" })
				{
					// The preset is looked up by a name equal to the button's Name, so a provider
					// whose button and template names differ leaves preset null and fails on the
					// server lookup.
					XmlNode preset = presets.SelectSingleNode("/templates/template[name='" + provider + "']");
					// Both boxes are cleared before each click, so the asserts prove that the
					// click checks them rather than the previous provider.
					this.Get<CheckBox>("chkboxauthentication").Checked = false;
					this.Get<CheckBox>("chkboxssl").Checked = false;
					this.Get<Button>(provider).PerformClick();
					Assert.Equal(preset["server"].InnerText, this.Get<TextBox>("txtboxsmtpserver").Text);
					Assert.Equal(preset["port"].InnerText, this.Get<TextBox>("txtboxsmtpport").Text);
					Assert.Equal(preset["daily_limit"].InnerText, this.Get<TextBox>("txtemailprday").Text);
					Assert.True(this.Get<CheckBox>("chkboxauthentication").Checked);
					Assert.True(this.Get<CheckBox>("chkboxssl").Checked);
				}
			});
		}

		[Fact]
		public void NewClearsTheFieldsAndSetsTheDefaults()
		{
			this.Run(() =>
			{
				this.Fill("Main", "127.0.0.1", 2525);
				// Fill leaves SSL alone, so it is cleared here to show that New itself checks it
				// again.
				this.Get<CheckBox>("chkboxssl").Checked = false;
				this.Get<Button>("btnnew").PerformClick();
				Assert.Equal("", this.Get<TextBox>("txtboxaccountname").Text);
				Assert.Equal("", this.Get<TextBox>("txtboxsmtpserver").Text);
				Assert.Equal("", this.Get<TextBox>("txtboxpassword").Text);
				// New must give port 25 and 100 mails, unlike the 587 and daily limit an opened
				// window shows.
				Assert.Equal("25", this.Get<TextBox>("txtboxsmtpport").Text);
				Assert.Equal("100", this.Get<TextBox>("txtmaxmail").Text);
				Assert.Equal("3600", this.Get<ComboBox>("combosec").Text);
				Assert.True(this.Get<CheckBox>("chkboxssl").Checked);
			});
		}

		[Fact]
		public void SaveWritesTheAccountAndRenamesALoadedOne()
		{
			this.Run(() =>
			{
				this.Fill("Main", "mail.example.com", 587);
				this.Get<TextBox>("txtboxusername").Text = "smtpuser";
				// A valid save must show no message box, so Answer returns null.
				Assert.Null(this.Answer("btnok", 0));
				XmlDocument saved = new XmlDocument();
				saved.Load(Path.Combine(this.Accounts, "Main.xml"));
				Assert.Equal("mail.example.com", saved.SelectSingleNode("/accounts/info/mSMTPServer").InnerText);
				Assert.Equal("smtpuser", saved.SelectSingleNode("/accounts/info/mSMTPUsername").InnerText);
				// The value 60 typed into combosec must be stored under msec.
				Assert.Equal("60", saved.SelectSingleNode("/accounts/info/msec").InnerText);
				Assert.Equal("Main", this.Get<ListView>("lstAccounts").Items.Cast<ListViewItem>().Single().SubItems[1].Text);

				// Loading the account first turns the next save into a rename: Main.xml must be
				// replaced by Renamed.xml, and the panel must keep a single button.
				this.Get<Button>("Main").PerformClick();
				this.Get<TextBox>("txtboxaccountname").Text = "Renamed";
				this.Get<Button>("btnok").PerformClick();
				Assert.Equal(new[] { "Renamed.xml" }, Directory.GetFiles(this.Accounts).Select(Path.GetFileName));
				Assert.Equal("Renamed", this.Get<Panel>("panel5").Controls.Cast<Control>().Single().Text);

				// A name that can't be written keeps the account under its old name.
				this.Get<Button>("Renamed").PerformClick();
				this.Get<TextBox>("txtboxaccountname").Text = "Sales/Support";
				// The error box starts with alert 25, the same prefix that a failed test send
				// uses, and Renamed.xml must stay the only file.
				Assert.StartsWith(this.Alert(25), this.Answer("btnok", 0).Text);
				Assert.Equal(new[] { "Renamed.xml" }, Directory.GetFiles(this.Accounts).Select(Path.GetFileName));
			});
		}

		[Fact]
		public void SaveRefusesAnEmptyFieldAndAnInvalidAddress()
		{
			this.Run(() =>
			{
				this.Fill("Main", "mail.example.com", 587);
				// Emptying any one field must give alert 35. Fill is then called again to reset
				// every field before the next case.
				this.Get<TextBox>("txtmaxmail").Text = "";
				Assert.Equal(this.Alert(35), this.Answer("btnok", 0).Text);

				this.Fill("Main", "mail.example.com", 587);
				// A reply address without @ fails only the address check. Its text comes from
				// lstAlertSys entry 10, shown as both caption and message, and neither refused
				// save may write a file.
				this.Get<TextBox>("txtboxreplyemail").Text = "reply";
				Box box = this.Answer("btnok", 0);
				Assert.Equal(this.Main.lstAlertSys.Items[10].ToString(), box.Text);
				Assert.Equal(this.Main.lstAlertSys.Items[10].ToString(), box.Caption);
				Assert.Empty(Directory.GetFiles(this.Accounts));
			});
		}

		[Fact]
		public void AnAccountsButtonOrRowLoadsIt()
		{
			this.WriteAccount("first", 2525);
			this.Run(() =>
			{
				this.Get<Button>("first").PerformClick();
				Assert.True(this.Get<Button>("btndelete").Visible);
				Assert.Equal("first", this.Get<TextBox>("txtboxaccountname").Text);
				Assert.Equal("reply@example.com", this.Get<TextBox>("txtboxreplyemail").Text);
				Assert.Equal("127.0.0.1", this.Get<TextBox>("txtboxsmtpserver").Text);
				Assert.Equal("2525", this.Get<TextBox>("txtboxsmtpport").Text);
				Assert.Equal("50", this.Get<TextBox>("txtmaxmail").Text);
				// The file's msec of 60 must appear in combosec, and its mSMTPSSL of False must
				// clear the SSL box.
				Assert.Equal("60", this.Get<ComboBox>("combosec").Text);
				Assert.False(this.Get<CheckBox>("chkboxssl").Checked);

				this.Get<Button>("btnnew").PerformClick();
				// Selecting the row after New must reload the same account, including the password
				// that New emptied.
				this.Get<ListView>("lstAccounts").Items[0].Selected = true;
				Assert.Equal("first", this.Get<TextBox>("txtboxaccountname").Text);
				Assert.Equal("secret", this.Get<TextBox>("txtboxpassword").Text);
				Assert.True(this.Get<Button>("btndelete").Visible);
			});
		}

		[Fact]
		public void DeleteAsksWithTheMainFormsLabelsAndRemovesOnlyOnYes()
		{
			this.WriteAccount("first", 2525);
			this.Run(() =>
			{
				// Replacing entries 11 and 12 at run time checks that the delete box reads its
				// button labels from the main form's list when it opens.
				this.Main.lstAlertBox.Items[11] = "Delete it";
				this.Main.lstAlertBox.Items[12] = "Keep it";
				this.Get<Button>("first").PerformClick();
				// Index 1, the right-hand button, must keep the file; the later answer with 0 must
				// remove both the file and its row.
				Box box = this.Answer("btndelete", 1);
				Assert.Equal(this.Alert(71), box.Text);
				Assert.Equal(new[] { "Delete it", "Keep it" }, box.Buttons);
				Assert.True(File.Exists(Path.Combine(this.Accounts, "first.xml")));

				this.Answer("btndelete", 0);
				Assert.Empty(Directory.GetFiles(this.Accounts));
				Assert.Empty(this.Get<ListView>("lstAccounts").Items);
			});
		}
	}
}
