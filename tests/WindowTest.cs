using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One window at a time: message boxes are found among all open forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BulkEmailsSender.Tests
{
	/// <summary>
	/// Opens the account manager as the program does, on a thread of the test's own, with
	/// LocalApplicationData (XDG_DATA_HOME under Mono) in a new folder holding the shipped presets.
	/// </summary>
	public abstract class WindowTest : IDisposable
	{
		protected readonly string Accounts;
		protected MainForm Main;
		protected FromAccountManager Form;
		private readonly string data = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		protected WindowTest()
		{
			this.Accounts = Path.Combine(this.data, "Storage", "Fromaccounts");
			Directory.CreateDirectory(this.Accounts);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "servers.xml"), Path.Combine(this.data, "Storage", "servers.xml"));
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.data);
		}

		public void Dispose()
		{
			Directory.Delete(this.data, true);
		}

		protected class Box
		{
			public string Caption;
			public string Text;
			public string[] Buttons;
		}

		protected void Run(Action body)
		{
			Exception error = null;
			Thread ui = new Thread(() =>
			{
				try
				{
					this.Main = new MainForm();
					this.Form = new FromAccountManager(this.Main);
					this.Form.Show();
					Application.DoEvents();
					body();
				}
				catch (Exception e)
				{
					error = e;
				}
				finally
				{
					this.Form?.Dispose();
				}
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			ui.Join();
			if (error != null)
				ExceptionDispatchInfo.Capture(error).Throw();
		}

		protected T Get<T>(string name) where T : Control
		{
			return (T)this.Form.Controls.Find(name, true).Single();
		}

		protected string Alert(int index)
		{
			return this.Main.lstAlertBox.Items[index].ToString();
		}

		protected void WriteAccount(string name, int port)
		{
			File.WriteAllText(Path.Combine(this.Accounts, name + ".xml"), "<accounts><info><mName>" + name +
				"</mName><mFromName>Sender</mFromName><mFromEmail>sender@example.com</mFromEmail><mReplyToEmail>reply@example.com</mReplyToEmail>" +
				"<mEmailsperday>200</mEmailsperday><maftermail>50</maftermail><msec>60</msec><mSMTPServer>127.0.0.1</mSMTPServer><mSMTPPort>" + port +
				"</mSMTPPort><mSMTPUsername>user@example.com</mSMTPUsername><mSMTPPassword>secret</mSMTPPassword><mSMTPAuth>True</mSMTPAuth>" +
				"<mSMTPSSL>False</mSMTPSSL></info></accounts>");
		}

		/// <summary>
		/// Fills every field of the window with a valid account.
		/// </summary>
		protected void Fill(string name, string server, int port)
		{
			this.Get<TextBox>("txtboxaccountname").Text = name;
			this.Get<TextBox>("txtboxfrmname").Text = "Sender";
			this.Get<TextBox>("txtboxfromemail").Text = "sender@example.com";
			this.Get<TextBox>("txtboxreplyemail").Text = "reply@example.com";
			this.Get<TextBox>("txtboxsmtpserver").Text = server;
			this.Get<TextBox>("txtboxsmtpport").Text = port.ToString();
			this.Get<TextBox>("txtboxusername").Text = "user@example.com";
			this.Get<TextBox>("txtboxpassword").Text = "secret";
			this.Get<TextBox>("txtemailprday").Text = "200";
			this.Get<TextBox>("txtmaxmail").Text = "50";
			this.Get<ComboBox>("combosec").Text = "60";
		}

		/// <summary>
		/// Clicks the button, answers the message box that the click shows on this thread with the
		/// button at answer, left to right, and returns the box, or null when none came up.
		/// </summary>
		protected Box Answer(string button, int answer)
		{
			Box seen = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				Form box = OpenBox(false);
				if (box == null)
					return;
				timer.Stop();
				seen = Read(box);
				box.Controls.OfType<Button>().OrderBy(b => b.Left).ElementAt(answer).PerformClick();
			};
			timer.Start();
			this.Get<Button>(button).PerformClick();
			timer.Dispose();
			return seen;
		}

		/// <summary>
		/// Keeps this window's messages going until a message box opens on another thread, then
		/// answers it with OK.
		/// </summary>
		protected Box AwaitWorkerBox()
		{
			Form box = null;
			Wait(() => (box = OpenBox(true)) != null);
			Box seen = Read(box);
			box.Invoke((MethodInvoker)(() => box.Controls.OfType<Button>().First().PerformClick()));
			return seen;
		}

		protected static void Wait(Func<bool> done)
		{
			DateTime until = DateTime.Now.AddSeconds(30);
			while (!done())
			{
				Assert.True(DateTime.Now < until, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		private static Form OpenBox(bool otherThread)
		{
			try
			{
				return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.InvokeRequired == otherThread);
			}
			catch (InvalidOperationException)
			{
				return null; // another thread opened a form meanwhile
			}
		}

		/// <summary>
		/// Mono's message box paints its text from a field of its own rather than a control.
		/// </summary>
		private static Box Read(Form box)
		{
			return new Box
			{
				Caption = box.Text,
				Text = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box),
				Buttons = box.Controls.OfType<Button>().OrderBy(b => b.Left).Select(b => b.Text).ToArray()
			};
		}
	}
}
