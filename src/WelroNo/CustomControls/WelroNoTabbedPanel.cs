/*
 * A tab control marked as a custom control that adds no behaviour, since its create handler only
 * calls the base implementation.
 */
using Act.Shared.ComponentModel;
using Act.UI;
using Act.Framework;
using Act.Framework.Features;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Histories;


namespace WelroNo.CustomControls
{
	[CustomControl(true)]
	internal class WelroNoTabbedPanel : System.Windows.Forms.TabControl
	{
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
		}
		public WelroNoTabbedPanel()
		{
		}

	}
}
