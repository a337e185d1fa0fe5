/*
 * Saves the current record by sending Ctrl+S to the active application and waiting until the
 * keystroke is processed.
 */
using System;
using System.Windows.Forms;
using Act.Shared.ComponentModel;

namespace WelroNo.CustomControls
{
	[CustomControl(true)]
	public class WelroNoSaveButton : Button
	{
		public WelroNoSaveButton()
		{
			Text = "Save";
		}

		protected override void OnCreateControl()
		{
			
		}

		protected override void OnClick(System.EventArgs e)
		{
			SendKeys.SendWait("^(s)");
		}

	}
}
