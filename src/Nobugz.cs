using System;
using System.Linq;
using System.Windows.Forms;

namespace BulkEmailsSender
{
	/// <summary>
	/// Gives the buttons of a message box the program's own texts.
	/// </summary>
	public static class Nobugz
	{
		/// <summary>
		/// Relabels the buttons of the message box shown next, left to right, with the given texts.
		/// The box is a form of its own and opens in Application.OpenForms; the texts are put on its
		/// buttons on the box's own thread, when that thread's modal loop first goes idle.
		/// </summary>
		public static void PatchMsgBox(string[] labels)
		{
			Form[] open = OpenForms();
			EventHandler patch = null;
			patch = (sender, e) =>
			{
				Form box = OpenForms().FirstOrDefault(f => !open.Contains(f));
				if (box == null || box.InvokeRequired)
					return;
				Application.Idle -= patch;
				Button[] buttons = box.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
				for (int i = 0; i < labels.Length && i < buttons.Length; i++)
					buttons[i].Text = labels[i];
			};
			Application.Idle += patch;
		}

		/// <summary>
		/// The open forms, read again when another thread opens or closes one meanwhile.
		/// </summary>
		private static Form[] OpenForms()
		{
			while (true)
			{
				try
				{
					return Application.OpenForms.Cast<Form>().ToArray();
				}
				catch (InvalidOperationException)
				{
				}
			}
		}
	}
}
