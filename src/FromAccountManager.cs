/*
 * Runs a Windows Forms dialog that keeps sender SMTP accounts as one XML file per account, named
 * after the account, in the Storage\Fromaccounts folder under local application data, and lets the
 * user create, edit, rename, delete and test them. form_load rebuilds both the button strip and
 * the checked account list from that folder's *.xml files. Clicking a button or selecting a row
 * calls fillAccountDetails, which fills the text boxes and sets accountinfo so a save treats the
 * fields as an existing account. btnnew_Click and provider_Click clear accountinfo, so the next
 * save writes a new file; provider presets come from servers.xml. Tests start on worker threads,
 * read the controls through btntstconnection.Invoke, and mail one message to the account's own
 * from address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace BulkEmailsSender
{
	/// <summary>
	/// Each instance is built for one MainForm, whose lstAlertBox and lstAlertSys lists supply the
	/// message box texts shown here.
	/// </summary>
	public class FromAccountManager : Form
	{
		/// <summary>
		/// Full paths of the *.xml files found by the last form_load, in the order
		/// Directory.GetFiles returned them; each path is also the key of its lstAccounts row.
		/// </summary>
		private string[] files;

		/// <summary>
		/// Only form_load reads this field; the other methods build the same folder path again from
		/// LocalApplicationData and append the account name and ".xml".
		/// </summary>
		private string frmaccountxmlfilepath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts";
		/// <summary>
		/// Provider presets are read from here as /templates/template entries. provider_Click matches
		/// each entry's name element against the clicked button's Name.
		/// </summary>
		private string serversxmlfilepath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\servers.xml";
		/// <summary>
		/// Replaced on every test. The lambda passed to Invoke assigns it and the calling thread
		/// then sends with it; Control.Invoke waits for the lambda to finish, so the assignment is
		/// done before Send reads the field.
		/// </summary>
		private SmtpClient client = null;
		private MailMessage mailMessage = null;
		private MailAddress frmmailaddress;
		private MailAddress tomailaddress;
		private MailAddress replyto;
		/// <summary>
		/// Only the parameterless testconnection writes portid and servername, from the port and
		/// server boxes.
		/// </summary>
		private int portid = 0;
		private string servername = "";
		/// <summary>
		/// Shared by fillAccountDetails and both batch testers; each account load replaces the
		/// document and its node list.
		/// </summary>
		private XmlDocument xmlDoc;
		private XmlNodeList nodes;
		private Thread connectionthread;
		/// <summary>
		/// Reset to empty by btnnew_Click and provider_Click, and set to the loaded account's mName
		/// by fillAccountDetails.
		/// </summary>
		private string accountinfo = "";
		/// <summary>
		/// Path of the account file loaded most recently, by either the editor or a batch test.
		/// </summary>
		private string xmlFilename = "";
		/// <summary>
		/// Owner form; its alert lists are indexed by position for every message shown.
		/// </summary>
		private readonly MainForm frmMain;
		private Panel panel3;
		private Label lblauthenticate;
		private Label lblserverport;
		private Panel panel5;
		private ToolTip toolTip1;
		private GroupBox groupBox1;
		private TextBox txtboxpassword;
		private Label label7;
		private TextBox txtboxusername;
		private Label label8;
		private CheckBox chkboxssl;
		private CheckBox chkboxauthentication;
		private TextBox txtboxsmtpport;
		private Label label6;
		private TextBox txtboxsmtpserver;
		private Label label5;
		private TextBox txtboxreplyemail;
		private Label label4;
		private TextBox txtboxfromemail;
		private Label label3;
		private TextBox txtboxfrmname;
		private Label label2;
		private TextBox txtboxaccountname;
		private Label label9;
		private PictureBox pictureBox1;
		private GroupBox groupBox2;
		private Panel panel1;
		private Button Gmail;
		private Button Yahoo;
		private Button Hotmail;
		private Button Lycos;
		private Button AOL;
		private Button btnnew;
		private Panel panel2;
		private TextBox txtemailprday;
		private Label label1;
        private TextBox txtmaxmail;
		private Label label10;
        private ComboBox combosec;
		private Label label12;
        private Label label11;
		private PictureBox pictureBox2;
		private Label label13;
		private Button btndelete;
		private Button btnok;
		private Button btntstconnection;
		private GroupBox groupBox3;
		private GroupBox groupBox4;
		/// <summary>
		/// Three columns: a 1-based row number, the account name, and the test status, which starts
		/// as "Not checked".
		/// </summary>
		public ListView lstAccounts;
		private ColumnHeader columnHeader6;
		private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader3;
        private Button button1;
        private Button button2;
		private IContainer components = null;

		public FromAccountManager(MainForm _mainForm)
		{
			// The owner is stored before InitializeComponent, although none of the handlers wired
			// there use it until the form runs.
			this.frmMain = _mainForm;
			this.InitializeComponent();
		}

		private void FromAccountManager_Load(object sender, EventArgs e)
		{
			this.form_load();

		}

		/// <summary>
		/// Leaves the editor on a blank new account with the preset from the button named Gmail
		/// applied before it lists the accounts. Because save and delete both call it, the editor
		/// is blank after either one rather than showing the account just handled.
		/// </summary>
		private void form_load()
		{
			// The list is cleared first because rows are only appended below; a reload would
			// otherwise repeat every account.
			this.lstAccounts.Items.Clear();
			this.btnnew.PerformClick();
			this.Gmail.PerformClick();

			try
			{
				// When the folder does not exist, the list stays empty and the strip keeps
				// whatever buttons it had, with no message.
				if (Directory.Exists(frmaccountxmlfilepath))
				{
					this.files = Directory.GetFiles(this.frmaccountxmlfilepath, "*.xml", SearchOption.TopDirectoryOnly);
					string str;
					// Buttons go on a single row at y = 2, each 150 wide, starting at x = 10: the
					// first at 10, the second at 160, the third at 310.
					int x = 10;
					int y = 2;
					// Clear does not dispose the buttons it removes, so they are disposed first.
					foreach (Control control in this.panel5.Controls.Cast<Control>().ToArray())
						control.Dispose();
					this.panel5.Controls.Clear();

                    foreach (string fi in this.files)
                    {
                        // The file name without extension is used as the account name for both the
                        // button and the list row.
                        str = Path.GetFileNameWithoutExtension(fi);

                        #region generating buttons
                        Button btn = new Button();
                        btn.Name = str;
                        btn.Text = str;
                        // btn_Click later turns this text back into a file path, so the button
                        // text must stay equal to the file name.
                        btn.Click += new EventHandler(this.btn_Click);
                        btn.BackgroundImage = Properties.Resources.account;
						btn.TextAlign = ContentAlignment.MiddleRight;
                        btn.BackgroundImageLayout = ImageLayout.Stretch;
                        btn.FlatStyle = FlatStyle.Flat;
						btn.FlatAppearance.BorderSize = 0;
                        btn.Location = new Point(x, y);
                        btn.Height = 40;
                        btn.Width = 150;
                        this.panel5.Controls.Add(btn);
                        x += 150;
                        #endregion

                        // The key is the full path and the text is the row count before this add
                        // plus one, so the first row shows "1".
                        lstAccounts.Items.Add(fi, (lstAccounts.Items.Count + 1).ToString(), 0);
						// Sub-item 1 holds the account name, which the selection handler and both
						// batch testers read back to rebuild the file path.
						lstAccounts.Items[lstAccounts.Items.Count - 1].SubItems.Add(str);
                        lstAccounts.Items[lstAccounts.Items.Count - 1].SubItems.Add("Not checked");
                    }
                }
            }
            catch (System.Exception err)
            {
                // The catch shows err itself, meaning the exception's full ToString text, between
                // two alert texts.
                Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                MessageBox.Show(this.frmMain.lstAlertBox.Items[25].ToString() + err + this.frmMain.lstAlertBox.Items[26].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        public void btn_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // No exception is caught here, so a missing or broken file surfaces from this click
            // unhandled.
            this.fillAccountDetails(button.Text);
        }

        /// <summary>
        /// Loads Fromaccounts\&lt;name&gt;.xml and copies the /accounts/info element whose mName
        /// equals the name into the fields. If no element matches, the fields stay as they were,
        /// but the delete button still becomes visible. Load and element errors are not caught
        /// here; the list's selection handler catches them, and btn_Click does not.
        /// </summary>
        private void fillAccountDetails(string accountname)
        {
            if (!this.btndelete.Visible)
                this.btndelete.Visible = true;


			// The path is rebuilt from the name, so a file whose inner mName differs from its file
			// name loads without filling anything.
			this.xmlFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + accountname + ".xml";
            this.xmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external resources such as DTDs while it
            // loads the file.
            this.xmlDoc.XmlResolver = null;
            this.xmlDoc.Load(this.xmlFilename);
			this.nodes = this.xmlDoc.SelectNodes("/accounts/info");

			foreach (XmlNode xmlNode in this.nodes)
            {
                // String == is an exact, case-sensitive comparison. When several info elements
                // match, each one overwrites the fields in turn and the last one wins.
                if (xmlNode["mName"].InnerText == accountname)
                {
                    // A non-empty accountinfo tells btnok_Click that this is an existing account.
                    // Saving then deletes the file under this name after writing, so changing the
                    // name box renames the account.
                    this.accountinfo = xmlNode["mName"].InnerText;
                    this.txtboxaccountname.Text = xmlNode["mName"].InnerText;
                    this.txtboxfrmname.Text = xmlNode["mFromName"].InnerText;
                    this.txtboxfromemail.Text = xmlNode["mFromEmail"].InnerText;
                    this.txtboxreplyemail.Text = xmlNode["mReplyToEmail"].InnerText;
                    this.txtemailprday.Text = xmlNode["mEmailsperday"].InnerText;
                    this.txtmaxmail.Text = xmlNode["maftermail"].InnerText;
                    this.combosec.Text = xmlNode["msec"].InnerText;
                    this.txtboxsmtpserver.Text = xmlNode["mSMTPServer"].InnerText;
                    this.txtboxsmtpport.Text = xmlNode["mSMTPPort"].InnerText;
                    this.txtboxusername.Text = xmlNode["mSMTPUsername"].InnerText;
                    this.txtboxpassword.Text = xmlNode["mSMTPPassword"].InnerText;
                    // Convert.ToBoolean accepts "True" and "False" in any letter case, which is
                    // what bool.ToString writes on save; any other text throws FormatException and
                    // leaves the later boxes unfilled.
                    this.chkboxauthentication.Checked = Convert.ToBoolean(xmlNode["mSMTPAuth"].InnerText);
                    this.chkboxssl.Checked = Convert.ToBoolean(xmlNode["mSMTPSSL"].InnerText);
                }
            }
        }

        /// <summary>
        /// Hides delete because no stored account is loaded now. Defaults are port 25, 100 for the
        /// after-mail count, 3600 in the seconds box and both check boxes on; the emails-per-day
        /// box is left as it was.
        /// </summary>
        private void btnnew_Click(object sender, EventArgs e)
        {
            if (this.btndelete.Visible)
                this.btndelete.Visible = false;
            
            this.accountinfo = "";
            this.txtboxaccountname.Text = "";
			this.txtboxfrmname.Text = "";
			this.txtboxfromemail.Text = "";
			this.txtboxreplyemail.Text = "";
			this.txtboxsmtpserver.Text = "";
			this.txtboxsmtpport.Text = "25";
			this.txtmaxmail.Text = "100"; 
            this.combosec.Text = "3600";
            this.txtboxusername.Text = "";
			this.txtboxpassword.Text = "";
			this.chkboxauthentication.Checked = true;
			this.chkboxssl.Checked = true;
        }

        /// <summary>
        /// Clears the same fields as btnnew_Click, except that the after-mail count and the seconds
        /// box keep their values. It then applies the servers.xml template whose name element
        /// equals the clicked button's control Name.
        /// </summary>
        private void provider_Click(object sender, EventArgs e)
        {
            if (this.btndelete.Visible)
                this.btndelete.Visible = false;
            
            this.accountinfo = "";
            this.txtboxaccountname.Text = "";
            this.txtboxfrmname.Text = "";
            this.txtboxfromemail.Text = "";
            this.txtboxreplyemail.Text = "";
            this.txtboxsmtpserver.Text = "";
            this.txtboxsmtpport.Text = "25";
            this.txtboxusername.Text = "";
            this.txtboxpassword.Text = "";
            this.chkboxauthentication.Checked = true;
            this.chkboxssl.Checked = true;
            // Any error, such as a missing file, a missing element or an unparsable boolean, is
            // swallowed. Values assigned before the failing line stay: if requires_auth cannot be
            // parsed, the server, port and daily limit are already set and both check boxes stay
            // on.
            try
            {
                Button button = (Button)sender;
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(this.serversxmlfilepath);
                XmlNodeList xmlNodeList = xmlDocument.SelectNodes("/templates/template");
                foreach (XmlNode xmlNode in xmlNodeList)
                {
                    if (xmlNode["name"].InnerText == button.Name)
                    {
                        this.txtboxsmtpserver.Text = xmlNode["server"].InnerText;
                        this.txtboxsmtpport.Text = xmlNode["port"].InnerText;
                        this.txtemailprday.Text = xmlNode["daily_limit"].InnerText;

                        this.chkboxauthentication.Checked = Convert.ToBoolean(xmlNode["requires_auth"].InnerText);
                        this.chkboxssl.Checked = Convert.ToBoolean(xmlNode["ssl"].InnerText);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        private void btnclose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private bool validEmail(TextBox TextBoxText)
        {
            // The text is trimmed, then it must contain somewhere a letter-led name, an at sign, a
            // domain and a dot followed by 2 to 5 letters; an empty box therefore fails here.
            if (!Regex.IsMatch(TextBoxText.Text.Trim(), "[a-zA-Z]+([a-zA-Z0-9_\\-\\.]*)@([a-zA-Z0-9_\\-\\.]+)\\.([a-zA-Z]{2,5})"))
            {
                Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                // The same lstAlertSys entry serves as both title and text. Focus moves to the
                // failing box before false is returned, so the user lands on the field to correct.
                MessageBox.Show(this.frmMain.lstAlertSys.Items[10].ToString(), this.frmMain.lstAlertSys.Items[10].ToString(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                TextBoxText.Focus();
                return false;
            }
            else
                return true;
        }

        private void btntstconnection_Click(object sender, EventArgs e)
        {
            // The checks short-circuit in this order: from, reply-to, username. Only the first bad
            // box gets a message. Because this runs before the empty-field check, an empty address
            // reports as invalid rather than missing. A username is checked as an address only when
            // it has an at sign, as only then is it the sender.
            if (!this.validEmail(this.txtboxfromemail) ||
                !this.validEmail(this.txtboxreplyemail) ||
                (this.txtboxusername.Text.Contains("@") && !this.validEmail(this.txtboxusername)))
                return;
            
            // Unlike save, this check does not need the two send limits, so an account can be
            // tested before those are filled. A box holding only spaces counts as filled.
            if (this.txtboxaccountname.Text == "" ||
                this.txtboxfrmname.Text == "" ||
                this.txtboxfromemail.Text == "" ||
                this.txtboxreplyemail.Text == "" ||
                this.txtboxsmtpserver.Text == "" ||
                this.txtboxsmtpport.Text == "" ||
                this.txtboxusername.Text == "" ||
                this.txtboxpassword.Text == "")
            {
                Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                MessageBox.Show(this.frmMain.lstAlertBox.Items[35].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                // The loader picture stays visible until testconnection hides it through Invoke at
                // its very end, after success or failure.
                this.pictureBox1.Visible = true;
                // A new thread is started on every click and stored in the same field, so a second
                // click while a test runs starts another test and the field then points to the
                // newer thread.
                this.connectionthread = new Thread(new ThreadStart(this.testconnection));
                this.connectionthread.SetApartmentState(ApartmentState.MTA);
                this.connectionthread.Start();
            }
        }

        /// <summary>
        /// Reads every field and builds the client and message inside Invoke, because the controls
        /// belong to the UI thread; Send then runs on the worker, so the form keeps responding
        /// while it waits for the server. Errors inside the lambda, such as a port box holding
        /// "abc" failing Convert.ToInt32, are rethrown by Invoke on this thread and land in the
        /// catch.
        /// </summary>
        public void testconnection()
        {
			try
			{
				this.btntstconnection.Invoke((MethodInvoker)(() =>
                {
                    this.servername = this.txtboxsmtpserver.Text;
                    this.portid = Convert.ToInt32(this.txtboxsmtpport.Text);
                    this.client = new SmtpClient(this.servername, this.portid);
                    // With authentication off, no credentials are set and the client uses its
                    // default credentials setting.
                    if (this.chkboxauthentication.Checked)
                        this.client.Credentials = new NetworkCredential(this.txtboxusername.Text, this.txtboxpassword.Text);
                
                    this.client.EnableSsl = this.chkboxssl.Checked;
                    // A username with an at sign becomes the sender; otherwise the from box is.
                    // The recipient is always the from box, so the test mail goes to the account's
                    // own from address.
                    if (this.txtboxusername.Text.Contains("@"))
                        this.frmmailaddress = new MailAddress(this.txtboxusername.Text);
                    else
                        this.frmmailaddress = new MailAddress(this.txtboxfromemail.Text);

                    this.tomailaddress = new MailAddress(this.txtboxfromemail.Text);
                    this.mailMessage = new MailMessage(this.frmmailaddress, this.tomailaddress);
                    this.replyto = new MailAddress(this.txtboxreplyemail.Text);
                    this.mailMessage.ReplyTo = this.replyto;
                    this.mailMessage.Subject = "Bulk Email Sender";
                    // The same alert text serves as the HTML body and as a plain-text alternate
                    // view.
                    this.mailMessage.IsBodyHtml = true;
                    string s = this.frmMain.lstAlertBox.Items[70].ToString();
                    this.mailMessage.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(s, new System.Net.Mime.ContentType("text/plain")));
                    this.mailMessage.Body = s;
                }));
				// Send runs outside Invoke, on the worker thread, using the fields the lambda just
				// assigned.
				this.client.Send(this.mailMessage);
				// The success and failure boxes are shown from the worker thread, not through
				// Invoke.
				Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
	            MessageBox.Show(this.frmMain.lstAlertBox.Items[21].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (System.Exception ex)
			{
				Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
				MessageBox.Show(this.frmMain.lstAlertBox.Items[25].ToString() + ex.Message + this.frmMain.lstAlertBox.Items[26].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
            // This runs after the try and catch, so the loader is hidden after both a success and
            // a failure.
            this.btntstconnection.Invoke((MethodInvoker)(() => this.pictureBox1.Visible = false));
        }

        /// <summary>
        /// Saving needs every field filled, including both send limits, and then the from and
        /// reply-to addresses valid, and the username too when it has an at sign.
        /// </summary>
        private void btnok_Click(object sender, EventArgs e)
        {
            // Empty fields are checked before addresses here, the reverse of the test button's
            // order. The empty else-if branch only stops the save, because validEmail has already
            // shown its message and moved the focus.
            if (this.txtboxaccountname.Text == "" ||
                this.txtboxfrmname.Text == "" ||
                this.txtboxfromemail.Text == "" ||
                this.txtboxreplyemail.Text == "" ||
                this.txtboxsmtpserver.Text == "" ||
                this.txtboxsmtpport.Text == "" ||
                this.txtboxusername.Text == "" ||
                this.txtboxpassword.Text == "" ||
                this.txtemailprday.Text == "" ||
                this.txtmaxmail.Text == "")
            {
                Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                MessageBox.Show(this.frmMain.lstAlertBox.Items[35].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else if (!this.validEmail(this.txtboxfromemail) || !this.validEmail(this.txtboxreplyemail) || (this.txtboxusername.Text.Contains("@") && !this.validEmail(this.txtboxusername)))
            {
            }
            else
            {
                // New-account branch: if a file with the same name already exists, it is deleted
                // and replaced without a prompt, so creating an account named like an existing one
                // overwrites that account.
                if (this.accountinfo == "")
                {
                    try
                    {
						string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + this.txtboxaccountname.Text + ".xml";
                        if (File.Exists(path))
                            File.Delete(path);
                        // A null encoding makes XmlTextWriter write UTF-8. The readers fetch child
                        // elements by name, so the element order here need not match the edit
                        // branch, which writes them in a different order.
                        XmlTextWriter xmlTextWriter = new XmlTextWriter(path, null);
                        xmlTextWriter.WriteStartDocument();
                        xmlTextWriter.WriteStartElement("accounts");
                        xmlTextWriter.WriteStartElement("info");
                        xmlTextWriter.WriteStartElement("mName");
                        xmlTextWriter.WriteString(this.txtboxaccountname.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mFromName");
                        xmlTextWriter.WriteString(this.txtboxfrmname.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mFromEmail");
                        xmlTextWriter.WriteString(this.txtboxfromemail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mReplyToEmail");
                        xmlTextWriter.WriteString(this.txtboxreplyemail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mEmailsperday");
                        xmlTextWriter.WriteString(this.txtemailprday.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("maftermail");
                        xmlTextWriter.WriteString(this.txtmaxmail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("msec");
                        xmlTextWriter.WriteString(this.combosec.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPServer");
                        xmlTextWriter.WriteString(this.txtboxsmtpserver.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPPort");
                        xmlTextWriter.WriteString(this.txtboxsmtpport.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPUsername");
                        xmlTextWriter.WriteString(this.txtboxusername.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPPassword");
                        xmlTextWriter.WriteString(this.txtboxpassword.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPAuth");
                        xmlTextWriter.WriteString(this.chkboxauthentication.Checked.ToString());
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPSSL");
                        xmlTextWriter.WriteString(this.chkboxssl.Checked.ToString());
                        xmlTextWriter.WriteEndElement();
                        // WriteEndDocument closes the still-open info and accounts elements; Close
                        // then flushes and releases the file before form_load scans the folder.
                        xmlTextWriter.WriteEndDocument();
                        xmlTextWriter.Close();
                        // The reload also resets the editor to a blank new account, so the saved
                        // account is no longer shown in the fields.
                        this.form_load();
                    }
                    catch (System.Exception err)
                    {
                        Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                        MessageBox.Show(this.frmMain.lstAlertBox.Items[25].ToString() + err + this.frmMain.lstAlertBox.Items[26].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
					// The old file is chosen by accountinfo, the name the account had when it was
					// loaded, not by the current name box. It is removed only once the account has
					// been written under the name in the box.
					string path1 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + this.accountinfo + ".xml";
                    try
                    {
						// Worked case: account "A" loaded and renamed to "B". path1 is A.xml and
						// path2 is B.xml; any old B.xml is removed, A.xml still exists so renamed
						// is true, B.xml is written and A.xml is then deleted. With the name
						// unchanged, both paths are A.xml: it is deleted here, renamed is false,
						// and it is written afresh.
						string path2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + this.txtboxaccountname.Text + ".xml";
                        if (File.Exists(path2))
                            File.Delete(path2);
                        // The old file is still there now only when the name has changed.
                        bool renamed = File.Exists(path1);
                        XmlTextWriter xmlTextWriter = new XmlTextWriter(path2, null);
                        xmlTextWriter.WriteStartDocument();
                        xmlTextWriter.WriteStartElement("accounts");
                        xmlTextWriter.WriteStartElement("info");
                        xmlTextWriter.WriteStartElement("mName");
                        xmlTextWriter.WriteString(this.txtboxaccountname.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mFromName");
                        xmlTextWriter.WriteString(this.txtboxfrmname.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mFromEmail");
                        xmlTextWriter.WriteString(this.txtboxfromemail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mReplyToEmail");
                        xmlTextWriter.WriteString(this.txtboxreplyemail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mEmailsperday");
                        xmlTextWriter.WriteString(this.txtemailprday.Text);
                        xmlTextWriter.WriteEndElement();
                        // Written in a different order from the new-account branch; the readers
                        // look elements up by name, so this makes no difference to loading or
                        // testing.
                        xmlTextWriter.WriteStartElement("mSMTPServer");
                        xmlTextWriter.WriteString(this.txtboxsmtpserver.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("maftermail");
                        xmlTextWriter.WriteString(this.txtmaxmail.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("msec");
                        xmlTextWriter.WriteString(this.combosec.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPPort");
                        xmlTextWriter.WriteString(this.txtboxsmtpport.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPUsername");
                        xmlTextWriter.WriteString(this.txtboxusername.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPPassword");
                        xmlTextWriter.WriteString(this.txtboxpassword.Text);
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPAuth");
                        xmlTextWriter.WriteString(this.chkboxauthentication.Checked.ToString());
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteStartElement("mSMTPSSL");
                        xmlTextWriter.WriteString(this.chkboxssl.Checked.ToString());
                        xmlTextWriter.WriteEndElement();
                        xmlTextWriter.WriteEndDocument();
                        xmlTextWriter.Close();
                        if (renamed)
                            File.Delete(path1);
                        this.form_load();
                    }
                    catch (System.Exception err)
                    {
                        Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                        MessageBox.Show(this.frmMain.lstAlertBox.Items[25].ToString() + err + this.frmMain.lstAlertBox.Items[26].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Asks for Yes/No confirmation, then deletes the file named by the current name box rather
        /// than by accountinfo, so editing the name box before deleting targets that name. A
        /// missing file is skipped without a message, and the list is still reloaded.
        /// </summary>
        private void btndelete_Click(object sender, EventArgs e)
        {
            // Two strings are passed here, for the two-button box, where the single-button
            // messages elsewhere pass one.
            Nobugz.PatchMsgBox(new string[]
            { 
                this.frmMain.lstAlertBox.Items[11].ToString(), 
                this.frmMain.lstAlertBox.Items[12].ToString() 
            });
            if (MessageBox.Show(this.frmMain.lstAlertBox.Items[71].ToString(), "", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) != DialogResult.Yes)
                return;
            try
            {
				string path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + this.txtboxaccountname.Text + ".xml";
                if (File.Exists(path))
                    File.Delete(path);
                this.form_load();
                // form_load has already clicked New; this second click repeats the same reset.
                this.btnnew.PerformClick();
            }
            catch (System.Exception err)
            {
                Nobugz.PatchMsgBox(new string[] { this.frmMain.lstAlertBox.Items[10].ToString() });
                MessageBox.Show(this.frmMain.lstAlertBox.Items[25].ToString() + err + this.frmMain.lstAlertBox.Items[26].ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void lstAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads an account only when a row becomes selected, not when one is deselected. It reads
        /// the single selected row, which MultiSelect = false guarantees. Any error from a missing
        /// or broken file is swallowed, so the fields may be left partly filled.
        /// </summary>
        private void lstAccounts_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                if (e.IsSelected)
                    this.fillAccountDetails(this.lstAccounts.SelectedItems[0].SubItems[1].Text);
            }
            catch
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Tests every listed account. The thread only starts the work, because the loop itself
            // is marshalled onto the UI thread.
            Thread t = new Thread(new ThreadStart(this.fetchAndTestAccountConnection));
            t.SetApartmentState(ApartmentState.MTA);
            t.Start();
        }

        /// <summary>
        /// The whole loop runs inside one Invoke, so it executes on the UI thread while the
        /// starting thread waits. Rows are tested top to bottom, one at a time; each test reopens
        /// the account's file by the name in sub-item 1, and the status column records the outcome.
        /// </summary>
        private void fetchAndTestAccountConnection()
        {
            this.btntstconnection.Invoke((MethodInvoker)(() =>
            {
                foreach (ListViewItem item in this.lstAccounts.Items)
                {
                    item.SubItems[2].Text = "Testing...";
                    // DoEvents handles pending window messages so "Testing..." is painted before
                    // the blocking send starts.
                    Application.DoEvents();

                    // A file that is gone, malformed or short of an element fails its row, and
                    // the loop goes on with the next account.
                    try
                    {
                        string text = item.SubItems[1].Text;
						this.xmlFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + text + ".xml";
                        this.xmlDoc = new XmlDocument();
                        this.xmlDoc.XmlResolver = null;
                        this.xmlDoc.Load(this.xmlFilename);
                        this.nodes = this.xmlDoc.SelectNodes("/accounts/info");
                        foreach (XmlNode xmlNode in this.nodes)
                        {
                            // If no info element's mName equals the row's name, no test runs and
                            // the row keeps showing "Testing...".
                            if (xmlNode["mName"].InnerText == text)
                            {
                                // This call comes from the UI thread, so its Invoke runs the
                                // lambda at once and its Send blocks the UI until the server
                                // answers or the send fails.
                                string result = this.testconnection(
                                                 xmlNode["mSMTPServer"].InnerText, 
                                                 xmlNode["mSMTPPort"].InnerText, 
                                                 xmlNode["mSMTPUsername"].InnerText, 
                                                 xmlNode["mSMTPPassword"].InnerText, 
                                                 xmlNode["mFromEmail"].InnerText, 
                                                 xmlNode["mReplyToEmail"].InnerText, 
                                                 item.Index,
                                                 Convert.ToBoolean(xmlNode["mSMTPSSL"].InnerText),
                                                 Convert.ToBoolean(xmlNode["mSMTPAuth"].InnerText)
                                                 );
                                // Success is detected by exact equality with the "Passed." string
                                // the overload returns; anything else is shown as the failure
                                // text.
                                if (result == "Passed.")
                                {
                                    item.SubItems[2].Text = "Passed.";
                                    // With item style on, setting ForeColor colors the item. The
                                    // status sub-item is then colored, and once item style is off
                                    // each sub-item draws its own color, so the row number and
                                    // status show the color while the name keeps its own.
                                    item.UseItemStyleForSubItems = true;
                                    item.ForeColor = Color.DarkGreen;
                                    item.SubItems[2].ForeColor = Color.DarkGreen;
                                    item.UseItemStyleForSubItems = false;
                                }
                                else
                                {
                                    item.SubItems[2].Text = result;
                                    item.UseItemStyleForSubItems = true;
                                    item.ForeColor = Color.Red;
                                    item.SubItems[2].ForeColor = Color.Red;
                                    item.UseItemStyleForSubItems = false;
                                }
                            
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        item.SubItems[2].Text = "Failed. " + ex.Message;
                        item.UseItemStyleForSubItems = true;
                        item.ForeColor = Color.Red;
                        item.SubItems[2].ForeColor = Color.Red;
                        item.UseItemStyleForSubItems = false;
                    }
                }
            }));
        }

        private bool IsEmailValid(string email)
        {
            return Regex.IsMatch(email, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Builds the same test message as the parameterless version from the values passed in, and
        /// returns "Passed." or "Failed. " followed by the exception message instead of showing a
        /// box. Errors from building the message, such as a port text of "abc" or an unparsable
        /// address, come back through Invoke and produce the failure string.
        /// </summary>
        public string testconnection(string servername, string portidstr, string user, string pass, string frmemail, string replyemail, int row, bool ssl, bool auth)
        {
            string result;
            try
            {
                this.btntstconnection.Invoke((MethodInvoker)(() =>
                {
                    int port = Convert.ToInt32(portidstr);
                    this.client = new SmtpClient(servername, port);
                    if (auth)
                        this.client.Credentials = new NetworkCredential(user, pass);

                    this.client.EnableSsl = ssl;
                    // As in the form test, a username with an at sign becomes the sender and the
                    // from address is always the recipient.
                    if (user.Contains("@"))
                        this.frmmailaddress = new MailAddress(user);
                    else
                        this.frmmailaddress = new MailAddress(frmemail);

                    this.tomailaddress = new MailAddress(frmemail);
                    this.mailMessage = new MailMessage(this.frmmailaddress, this.tomailaddress);
                    this.replyto = new MailAddress(replyemail);
                    this.mailMessage.ReplyTo = this.replyto;
                    this.mailMessage.Subject = "Bulk Email Sender";
                    this.mailMessage.IsBodyHtml = true;
                    string s = this.frmMain.lstAlertBox.Items[70].ToString();
                    this.mailMessage.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(s, new System.Net.Mime.ContentType("text/plain")));
                    this.mailMessage.Body = s;
                }));
                // Runs on whatever thread called this method; both current callers are on the UI
                // thread.
                this.client.Send(this.mailMessage);
                result = "Passed.";
            }
            catch (System.Exception ex)
            {
                result = "Failed. " + ex.Message;
            }
            return result;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Same as the all-accounts test, but only for rows whose check box is ticked, which
            // lstAccounts.CheckBoxes = true makes available.
            Thread t = new Thread(new ThreadStart(this.fetchAndTestAccountConnectionChecked));
            t.SetApartmentState(ApartmentState.MTA);
            t.Start();
        }

        private void fetchAndTestAccountConnectionChecked()
        {
            this.btntstconnection.Invoke((MethodInvoker)(() =>
            {
                // When no row is checked, the loop has nothing to do and no row changes.
                foreach (ListViewItem item in this.lstAccounts.CheckedItems)
                {
                    item.SubItems[2].Text = "Testing...";
                    Application.DoEvents();

                    // A file that is gone, malformed or short of an element fails its row, and
                    // the loop goes on with the next account.
                    try
                    {
                        string text = item.SubItems[1].Text;
						this.xmlFilename = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Storage\\Fromaccounts\\" + text + ".xml";
                        this.xmlDoc = new XmlDocument();
                        this.xmlDoc.XmlResolver = null;
                        this.xmlDoc.Load(this.xmlFilename);
                        this.nodes = this.xmlDoc.SelectNodes("/accounts/info");
                        foreach (XmlNode xmlNode in this.nodes)
                        {
                            if (xmlNode["mName"].InnerText == text)
                            {
                                string result = this.testconnection(
                                                 xmlNode["mSMTPServer"].InnerText,
                                                 xmlNode["mSMTPPort"].InnerText,
                                                 xmlNode["mSMTPUsername"].InnerText,
                                                 xmlNode["mSMTPPassword"].InnerText,
                                                 xmlNode["mFromEmail"].InnerText,
                                                 xmlNode["mReplyToEmail"].InnerText,
                                                 item.Index,
                                                 Convert.ToBoolean(xmlNode["mSMTPSSL"].InnerText),
                                                 Convert.ToBoolean(xmlNode["mSMTPAuth"].InnerText)
                                                 );
                                if (result == "Passed.")
                                {
                                    item.SubItems[2].Text = "Passed.";
                                    item.UseItemStyleForSubItems = true;
                                    item.ForeColor = Color.DarkGreen;
                                    item.SubItems[2].ForeColor = Color.DarkGreen;
                                    item.UseItemStyleForSubItems = false;
                                }
                                else
                                {
                                    item.SubItems[2].Text = result;
                                    item.UseItemStyleForSubItems = true;
                                    item.ForeColor = Color.Red;
                                    item.SubItems[2].ForeColor = Color.Red;
                                    item.UseItemStyleForSubItems = false;
                                }

                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        item.SubItems[2].Text = "Failed. " + ex.Message;
                        item.UseItemStyleForSubItems = true;
                        item.ForeColor = Color.Red;
                        item.SubItems[2].ForeColor = Color.Red;
                        item.UseItemStyleForSubItems = false;
                    }
                }
            }));
        }

		/// <summary>
		/// Disposes the components container, which holds the tool tip, then lets the base form
		/// dispose its controls, including the account buttons form_load added to panel5.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls; most text, sizes and positions come from the form's resources
		/// through ApplyResources. All five provider buttons are wired to provider_Click, so their
		/// Name values are the keys looked up in servers.xml. lstAccounts is set to check boxes,
		/// full-row select and single selection, which the checked-only test and the selection
		/// handler rely on. The Load event is wired last, so form_load first runs when the form is
		/// shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = (IContainer)new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FromAccountManager));
			this.panel5 = new Panel();
			this.panel3 = new Panel();
			this.groupBox4 = new GroupBox();
            this.button2 = new Button();
            this.button1 = new Button();
            this.lstAccounts = new ListView();
            this.columnHeader6 = new ColumnHeader();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
			this.groupBox3 = new GroupBox();
            this.combosec = new ComboBox();
            this.label11 = new Label();
            this.txtmaxmail = new TextBox();
            this.label10 = new Label();
			this.txtemailprday = new TextBox();
			this.label12 = new Label();
			this.label1 = new Label();
			this.txtboxreplyemail = new TextBox();
			this.label4 = new Label();
			this.txtboxfromemail = new TextBox();
			this.label3 = new Label();
			this.txtboxfrmname = new TextBox();
			this.label2 = new Label();
			this.txtboxaccountname = new TextBox();
			this.label9 = new Label();
			this.btntstconnection = new Button();
			this.btnnew = new Button();
			this.btndelete = new Button();
			this.btnok = new Button();
			this.groupBox2 = new GroupBox();
			this.pictureBox1 = new PictureBox();
			this.groupBox1 = new GroupBox();
			this.txtboxpassword = new TextBox();
			this.label7 = new Label();
			this.txtboxusername = new TextBox();
			this.label8 = new Label();
			this.chkboxssl = new CheckBox();
			this.chkboxauthentication = new CheckBox();
			this.txtboxsmtpport = new TextBox();
			this.label6 = new Label();
			this.txtboxsmtpserver = new TextBox();
			this.label5 = new Label();
			this.lblauthenticate = new Label();
			this.lblserverport = new Label();
			this.toolTip1 = new ToolTip(this.components);
			this.panel2 = new Panel();
			this.Lycos = new Button();
			this.pictureBox2 = new PictureBox();
			this.AOL = new Button();
			this.Hotmail = new Button();
			this.Yahoo = new Button();
			this.Gmail = new Button();
			this.panel1 = new Panel();
			this.label13 = new Label();
			this.panel3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources((object)this.panel5, "panel5");
			this.panel5.Name = "panel5";
			resources.ApplyResources((object)this.panel3, "panel3");
			this.panel3.BackColor = Color.FromArgb(245, 247, 253);
			this.panel3.Controls.Add((Control)this.groupBox4);
			this.panel3.Controls.Add((Control)this.groupBox3);
			this.panel3.Controls.Add((Control)this.btntstconnection);
			this.panel3.Controls.Add((Control)this.btnnew);
			this.panel3.Controls.Add((Control)this.btndelete);
			this.panel3.Controls.Add((Control)this.btnok);
			this.panel3.Controls.Add((Control)this.groupBox2);
			this.panel3.Controls.Add((Control)this.pictureBox1);
			this.panel3.Controls.Add((Control)this.groupBox1);
			this.panel3.Controls.Add((Control)this.lblauthenticate);
			this.panel3.Controls.Add((Control)this.lblserverport);
			this.panel3.Name = "panel3";
            this.groupBox4.Controls.Add((Control)this.button2);
            this.groupBox4.Controls.Add((Control)this.button1);
            this.groupBox4.Controls.Add((Control)this.lstAccounts);
			resources.ApplyResources((object)this.groupBox4, "groupBox4");
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.TabStop = false;
            resources.ApplyResources((object)this.button2, "button2");
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            resources.ApplyResources((object)this.button1, "button1");
            this.button1.FlatAppearance.BorderSize = 0;
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            this.lstAccounts.BackColor = Color.White;
            this.lstAccounts.BorderStyle = BorderStyle.None;
            this.lstAccounts.CheckBoxes = true;
            this.lstAccounts.Columns.AddRange(new ColumnHeader[3]
			{
                this.columnHeader6,
                this.columnHeader1,
                this.columnHeader3
			});
            resources.ApplyResources((object)this.lstAccounts, "lstAccounts");
            this.lstAccounts.FullRowSelect = true;
            this.lstAccounts.GridLines = true;
            this.lstAccounts.MultiSelect = false;
            this.lstAccounts.Name = "lstAccounts";
            this.lstAccounts.UseCompatibleStateImageBehavior = false;
            this.lstAccounts.View = System.Windows.Forms.View.Details;
            this.lstAccounts.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.lstAccounts_ItemSelectionChanged);
            this.lstAccounts.SelectedIndexChanged += new EventHandler(this.lstAccounts_SelectedIndexChanged);
            resources.ApplyResources((object)this.columnHeader6, "columnHeader6");
            resources.ApplyResources((object)this.columnHeader1, "columnHeader1");
            resources.ApplyResources((object)this.columnHeader3, "columnHeader3");
            this.groupBox3.Controls.Add((Control)this.combosec);
            this.groupBox3.Controls.Add((Control)this.label11);
            this.groupBox3.Controls.Add((Control)this.txtmaxmail);
            this.groupBox3.Controls.Add((Control)this.label10);
			this.groupBox3.Controls.Add((Control)this.txtemailprday);
			this.groupBox3.Controls.Add((Control)this.label12);
			this.groupBox3.Controls.Add((Control)this.label1);
			this.groupBox3.Controls.Add((Control)this.txtboxreplyemail);
			this.groupBox3.Controls.Add((Control)this.label4);
			this.groupBox3.Controls.Add((Control)this.txtboxfromemail);
			this.groupBox3.Controls.Add((Control)this.label3);
			this.groupBox3.Controls.Add((Control)this.txtboxfrmname);
			this.groupBox3.Controls.Add((Control)this.label2);
			this.groupBox3.Controls.Add((Control)this.txtboxaccountname);
			this.groupBox3.Controls.Add((Control)this.label9);
			resources.ApplyResources((object)this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
            resources.ApplyResources((object)this.combosec, "combosec");
            this.combosec.FormattingEnabled = true;
            this.combosec.Items.AddRange(new object[4]
			{
                (object) resources.GetString("combosec.Items"),
                (object) resources.GetString("combosec.Items1"),
                (object) resources.GetString("combosec.Items2"),
                (object) resources.GetString("combosec.Items3")
			});
            this.combosec.Name = "combosec";
            resources.ApplyResources((object)this.label11, "label11");
            this.label11.Name = "label11";
            resources.ApplyResources((object)this.txtmaxmail, "txtmaxmail");
            this.txtmaxmail.Name = "txtmaxmail";
            resources.ApplyResources((object)this.label10, "label10");
            this.label10.Name = "label10";
            resources.ApplyResources((object)this.txtemailprday, "txtemailprday");
            this.txtemailprday.Name = "txtemailprday";
			resources.ApplyResources((object)this.label12, "label12");
			this.label12.Name = "label12";
			resources.ApplyResources((object)this.label1, "label1");
			this.label1.Name = "label1";
            resources.ApplyResources((object)this.txtboxreplyemail, "txtboxreplyemail");
            this.txtboxreplyemail.Name = "txtboxreplyemail";
			resources.ApplyResources((object)this.label4, "label4");
			this.label4.Name = "label4";
			resources.ApplyResources((object)this.txtboxfromemail, "txtboxfromemail");
			this.txtboxfromemail.Name = "txtboxfromemail";
			resources.ApplyResources((object)this.label3, "label3");
			this.label3.Name = "label3";
			resources.ApplyResources((object)this.txtboxfrmname, "txtboxfrmname");
			this.txtboxfrmname.Name = "txtboxfrmname";
			resources.ApplyResources((object)this.label2, "label2");
			this.label2.Name = "label2";
			resources.ApplyResources((object)this.txtboxaccountname, "txtboxaccountname");
			this.txtboxaccountname.Name = "txtboxaccountname";
			resources.ApplyResources((object)this.label9, "label9");
			this.label9.Name = "label9";
            resources.ApplyResources((object)this.btntstconnection, "btntstconnection");
            this.btntstconnection.FlatAppearance.BorderSize = 0;
            this.btntstconnection.Name = "btntstconnection";
            this.btntstconnection.UseVisualStyleBackColor = true;
            this.btntstconnection.Click += new EventHandler(this.btntstconnection_Click);
            resources.ApplyResources((object)this.btnnew, "btnnew");
            this.btnnew.FlatAppearance.BorderSize = 0;
            this.btnnew.Name = "btnnew";
            this.btnnew.UseVisualStyleBackColor = true;
            this.btnnew.Click += new EventHandler(this.btnnew_Click);
            this.btndelete.BackgroundImage = (Image)Properties.Resources._1335336726_document_a4_remove;
            resources.ApplyResources((object)this.btndelete, "btndelete");
            this.btndelete.FlatAppearance.BorderSize = 0;
            this.btndelete.Name = "btndelete";
            this.btndelete.UseVisualStyleBackColor = true;
            this.btndelete.Click += new EventHandler(this.btndelete_Click);
            this.btnok.BackgroundImage = (Image)Properties.Resources.page_save_16;
            resources.ApplyResources((object)this.btnok, "btnok");
            this.btnok.FlatAppearance.BorderSize = 0;
            this.btnok.Name = "btnok";
            this.btnok.UseVisualStyleBackColor = true;
            this.btnok.Click += new EventHandler(this.btnok_Click);
			this.groupBox2.Controls.Add((Control)this.panel5);
			resources.ApplyResources((object)this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			this.pictureBox1.Image = (Image)Properties.Resources.LoaderIcon;
			this.pictureBox1.InitialImage = (Image)Properties.Resources.LoaderIcon;
			resources.ApplyResources((object)this.pictureBox1, "pictureBox1");
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this.groupBox1.Controls.Add((Control)this.txtboxpassword);
			this.groupBox1.Controls.Add((Control)this.label7);
			this.groupBox1.Controls.Add((Control)this.txtboxusername);
			this.groupBox1.Controls.Add((Control)this.label8);
			this.groupBox1.Controls.Add((Control)this.chkboxssl);
			this.groupBox1.Controls.Add((Control)this.chkboxauthentication);
			this.groupBox1.Controls.Add((Control)this.txtboxsmtpport);
			this.groupBox1.Controls.Add((Control)this.label6);
			this.groupBox1.Controls.Add((Control)this.txtboxsmtpserver);
			this.groupBox1.Controls.Add((Control)this.label5);
			resources.ApplyResources((object)this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			resources.ApplyResources((object)this.txtboxpassword, "txtboxpassword");
			this.txtboxpassword.Name = "txtboxpassword";
			resources.ApplyResources((object)this.label7, "label7");
			this.label7.Name = "label7";
			resources.ApplyResources((object)this.txtboxusername, "txtboxusername");
			this.txtboxusername.Name = "txtboxusername";
			resources.ApplyResources((object)this.label8, "label8");
			this.label8.Name = "label8";
			resources.ApplyResources((object)this.chkboxssl, "chkboxssl");
			this.chkboxssl.Checked = true;
			this.chkboxssl.CheckState = CheckState.Checked;
			this.chkboxssl.Name = "chkboxssl";
			this.chkboxssl.UseVisualStyleBackColor = true;
			resources.ApplyResources((object)this.chkboxauthentication, "chkboxauthentication");
			this.chkboxauthentication.Checked = true;
			this.chkboxauthentication.CheckState = CheckState.Checked;
			this.chkboxauthentication.Name = "chkboxauthentication";
			this.chkboxauthentication.UseVisualStyleBackColor = true;
			resources.ApplyResources((object)this.txtboxsmtpport, "txtboxsmtpport");
			this.txtboxsmtpport.Name = "txtboxsmtpport";
			resources.ApplyResources((object)this.label6, "label6");
			this.label6.Name = "label6";
			resources.ApplyResources((object)this.txtboxsmtpserver, "txtboxsmtpserver");
			this.txtboxsmtpserver.Name = "txtboxsmtpserver";
			resources.ApplyResources((object)this.label5, "label5");
			this.label5.Name = "label5";
			resources.ApplyResources((object)this.lblauthenticate, "lblauthenticate");
			this.lblauthenticate.Name = "lblauthenticate";
			resources.ApplyResources((object)this.lblserverport, "lblserverport");
			this.lblserverport.Name = "lblserverport";
			this.toolTip1.AutomaticDelay = 0;
			this.toolTip1.ForeColor = Color.FromArgb(215, 229, 247);
			resources.ApplyResources((object)this.panel2, "panel2");
			this.panel2.BackColor = Color.FromArgb(215, 229, 247);
			this.panel2.Controls.Add((Control)this.Lycos);
			this.panel2.Controls.Add((Control)this.pictureBox2);
			this.panel2.Controls.Add((Control)this.AOL);
			this.panel2.Controls.Add((Control)this.Hotmail);
			this.panel2.Controls.Add((Control)this.Yahoo);
			this.panel2.Controls.Add((Control)this.Gmail);
			this.panel2.Name = "panel2";
			this.Lycos.BackColor = Color.FromArgb(215, 229, 247);
			resources.ApplyResources((object)this.Lycos, "Lycos");
			this.Lycos.FlatAppearance.BorderColor = Color.White;
			this.Lycos.FlatAppearance.BorderSize = 0;
			this.Lycos.Name = "Lycos";
			this.Lycos.UseVisualStyleBackColor = false;
			this.Lycos.Click += new EventHandler(this.provider_Click);
			this.pictureBox2.BackgroundImage = (Image)Properties.Resources.bulk_emailer2;
			resources.ApplyResources((object)this.pictureBox2, "pictureBox2");
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			this.AOL.BackColor = Color.FromArgb(215, 229, 247);
			resources.ApplyResources((object)this.AOL, "AOL");
			this.AOL.FlatAppearance.BorderSize = 0;
			this.AOL.Name = "AOL";
			this.AOL.UseVisualStyleBackColor = false;
			this.AOL.Click += new EventHandler(this.provider_Click);
			this.Hotmail.BackColor = Color.FromArgb(215, 229, 247);
			resources.ApplyResources((object)this.Hotmail, "Hotmail");
			this.Hotmail.FlatAppearance.BorderSize = 0;
			this.Hotmail.Name = "Hotmail";
			this.Hotmail.UseVisualStyleBackColor = false;
			this.Hotmail.Click += new EventHandler(this.provider_Click);
			this.Yahoo.FlatAppearance.BorderSize = 0;
			resources.ApplyResources((object)this.Yahoo, "Yahoo");
			this.Yahoo.Name = "Yahoo";
			this.Yahoo.UseVisualStyleBackColor = true;
			this.Yahoo.Click += new EventHandler(this.provider_Click);
			resources.ApplyResources((object)this.Gmail, "Gmail");
			this.Gmail.FlatAppearance.BorderSize = 0;
			this.Gmail.Name = "Gmail";
			this.Gmail.UseVisualStyleBackColor = true;
			this.Gmail.Click += new EventHandler(this.provider_Click);
			this.panel1.BackColor = Color.FromArgb(215, 229, 247);
			this.panel1.Controls.Add((Control)this.label13);
			resources.ApplyResources((object)this.panel1, "panel1");
			this.panel1.Name = "panel1";
			resources.ApplyResources((object)this.label13, "label13");
			this.label13.ForeColor = Color.SteelBlue;
			this.label13.Name = "label13";
			resources.ApplyResources((object)this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add((Control)this.panel3);
			this.Controls.Add((Control)this.panel2);
			this.Controls.Add((Control)this.panel1);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FromAccountManager";
			this.Load += new EventHandler(this.FromAccountManager_Load);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.pictureBox2).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
