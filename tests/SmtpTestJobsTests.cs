/*
 * Runs the account manager's connection tests against a local SMTP server, and uses loopback ports
 * with no listener for the failure cases. MailServer starts the server once for this class, waits
 * until its port accepts connections, and collects its standard output so tests can search the
 * printed messages. The send runs off the window's thread, so its result boxes are found with
 * AwaitWorkerBox. Wait keeps the window's messages pumping until the loader picture hides or the
 * list statuses change.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BulkEmailsSender.Tests
{
	/// <summary>
	/// A real mail server from Debian's python3-aiosmtpd on loopback, printing each message it gets.
	/// </summary>
	public class MailServer : IDisposable
	{
		/// <summary>
		/// The port is picked by FreePort before the server starts, and the server is then told to
		/// listen on it.
		/// </summary>
		public readonly int Port = FreePort();
		private readonly StringBuilder received = new StringBuilder();
		private readonly Process server;

		public MailServer()
		{
			// -u turns off Python's output buffering, so each printed line reaches
			// OutputDataReceived as soon as it is printed; -l sets the listen address.
			this.server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + this.Port)
			{
				UseShellExecute = false,
				RedirectStandardOutput = true
			});
			// The handler runs on another thread while tests read Received, so both sides lock the
			// same builder.
			this.server.OutputDataReceived += (sender, e) => { lock (this.received) this.received.AppendLine(e.Data); };
			this.server.BeginOutputReadLine();
			// The filter lets the SocketException through once 30 seconds pass, so a server that
			// never starts fails the fixture instead of hanging.
			DateTime until = DateTime.Now.AddSeconds(30);
			while (true)
			{
				try
				{
					new TcpClient("127.0.0.1", this.Port).Close();
					return;
				}
				catch (SocketException) when (DateTime.Now < until)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
		}

		public string Received
		{
			get { lock (this.received) return this.received.ToString(); }
		}

		/// <summary>
		/// A loopback port that nothing listens on.
		/// </summary>
		public static int FreePort()
		{
			// Port 0 lets the system choose a free port, and stopping the listener releases it for
			// the caller.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public void Dispose()
		{
			this.server.Kill();
		}
	}

	/// <summary>
	/// IClassFixture shares one MailServer among all four tests and passes it into the constructor.
	/// </summary>
	public class SmtpTestJobsTests : WindowTest, IClassFixture<MailServer>
	{
		private readonly MailServer mail;

		public SmtpTestJobsTests(MailServer mail)
		{
			this.mail = mail;
		}

		[Fact]
		public void TestConnectionSendsTheTestMessageFromTheUsername()
		{
			string body = null;
			// The output is split at each message's printed start marker, and the one message from
			// this test's sender that is printed through its end marker is picked; until then the
			// result is null.
			Func<string> sent = () => this.mail.Received.Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None)
				.SingleOrDefault(m => m.Contains("From: tester@example.com") && m.Contains("END MESSAGE"));
			this.Run(() =>
			{
				this.Fill("Main", "127.0.0.1", this.mail.Port);
				this.Get<TextBox>("txtboxusername").Text = "tester@example.com";
				this.Get<CheckBox>("chkboxssl").Checked = false;
				this.Get<Button>("btntstconnection").PerformClick();
				PictureBox loader = this.Get<PictureBox>("pictureBox1");
				// The loader must already show when the click returns, while the send is still
				// running.
				Assert.True(loader.Visible);
				Assert.Equal(this.Alert(21), this.AwaitWorkerBox().Text);
				Wait(() => !loader.Visible && sent() != null);
				body = this.Alert(70);
			});
			// The message must go to the from address that Fill set and take replies at the reply
			// address, while its From header carries the username.
			Assert.Contains("To: sender@example.com", sent());
			Assert.Contains("Reply-To: reply@example.com", sent());
			Assert.Contains("Subject: Bulk Email Sender", sent());
			Assert.Contains(body, sent());
		}

		[Fact]
		public void TestConnectionReportsAnEmptyFieldAndAFailedSend()
		{
			this.Run(() =>
			{
				// Nothing listens on this port, so the send fails.
				this.Fill("Main", "127.0.0.1", MailServer.FreePort());
				this.Get<TextBox>("txtboxpassword").Text = "";
				// An empty password must be refused with alert 35 before any work starts, so the
				// loader stays hidden.
				Assert.Equal(this.Alert(35), this.Answer("btntstconnection", 0).Text);
				Assert.False(this.Get<PictureBox>("pictureBox1").Visible);

				this.Get<TextBox>("txtboxpassword").Text = "secret";
				this.Get<TextBox>("txtboxusername").Text = "smtpuser";
				this.Get<CheckBox>("chkboxssl").Checked = false;
				// With valid fields no box opens on the window's thread; the failure must arrive
				// from the worker as alert 25, a non-empty detail, then alert 26.
				Assert.Null(this.Answer("btntstconnection", 0));
				string text = this.AwaitWorkerBox().Text;
				Assert.StartsWith(this.Alert(25), text);
				Assert.EndsWith(this.Alert(26), text);
				Assert.True(text.Length > this.Alert(25).Length + this.Alert(26).Length);

				PictureBox loader = this.Get<PictureBox>("pictureBox1");
				// The previous run must end before the next click.
				Wait(() => !loader.Visible);
				// A port that is not a number must also be reported by a box on the worker's
				// thread.
				this.Get<TextBox>("txtboxsmtpport").Text = "twenty-five";
				this.Get<Button>("btntstconnection").PerformClick();
				Assert.StartsWith(this.Alert(25), this.AwaitWorkerBox().Text);
				Wait(() => !loader.Visible);
			});
		}

		[Fact]
		public void TestAllMarksEachAccountPassedOrFailed()
		{
			this.WriteAccount("live", this.mail.Port);
			this.WriteAccount("closed", MailServer.FreePort());
			// The unclosed root element makes this file unreadable XML, yet it must be listed
			// under its file name and marked failed.
			File.WriteAllText(Path.Combine(this.Accounts, "broken.xml"), "<accounts>");
			this.Run(() =>
			{
				ListView list = this.Get<ListView>("lstAccounts");
				this.Get<Button>("button2").PerformClick();
				// Results arrive asynchronously, so the wait lasts until every status starts with
				// Passed or Failed.
				Wait(() => list.Items.Cast<ListViewItem>().All(i => i.SubItems[2].Text.StartsWith("Passed") || i.SubItems[2].Text.StartsWith("Failed")));
				ListViewItem live = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "live");
				ListViewItem closed = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "closed");
				Assert.Equal("Passed.", live.SubItems[2].Text);
				Assert.Equal(Color.DarkGreen, live.SubItems[2].ForeColor);
				// After "Failed. " the status must carry a reason.
				Assert.StartsWith("Failed. ", closed.SubItems[2].Text);
				Assert.True(closed.SubItems[2].Text.Length > "Failed. ".Length);
				Assert.Equal(Color.Red, closed.SubItems[2].ForeColor);
				ListViewItem broken = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "broken");
				Assert.StartsWith("Failed. ", broken.SubItems[2].Text);
				Assert.Equal(Color.Red, broken.SubItems[2].ForeColor);
			});
		}

		[Fact]
		public void TestCheckedTestsOnlyTheCheckedRows()
		{
			this.WriteAccount("checked", this.mail.Port);
			this.WriteAccount("unchecked", this.mail.Port);
			File.WriteAllText(Path.Combine(this.Accounts, "broken.xml"), "<accounts>");
			this.Run(() =>
			{
				ListView list = this.Get<ListView>("lstAccounts");
				ListViewItem chosen = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "checked");
				ListViewItem broken = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "broken");
				chosen.Checked = true;
				broken.Checked = true;
				// button1 must test only the checked rows, so the unchecked row keeps Not checked.
				this.Get<Button>("button1").PerformClick();
				Wait(() => chosen.SubItems[2].Text == "Passed." && broken.SubItems[2].Text.StartsWith("Failed. "));
				Assert.Equal("Not checked", list.Items.Cast<ListViewItem>().Single(i => !i.Checked).SubItems[2].Text);
			});
		}
	}
}
