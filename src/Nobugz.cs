using System;
using System.Collections.Generic;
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
		/// Relabels the buttons of the next message box that this thread shows, left to right, with
		/// the given texts. The box is a form of its own and opens in Application.OpenForms; the
		/// texts are put on its buttons when its own thread's modal loop first goes idle.
		/// </summary>
		public static void PatchMsgBox(string[] labels)
		{
			List<Form> open = Application.OpenForms.Cast<Form>().ToList();
			EventHandler patch = null;
			patch = (sender, e) =>
			{
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !open.Contains(f));
				if (box == null || box.InvokeRequired)
					return;
				Application.Idle -= patch;
				Button[] buttons = box.Controls.OfType<Button>().OrderBy(b => b.Left).ToArray();
				for (int i = 0; i < labels.Length && i < buttons.Length; i++)
					buttons[i].Text = labels[i];
			};
			Application.Idle += patch;
		}
	}
}
