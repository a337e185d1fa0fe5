/*
 * A button that clears the current contact's Whiteboard field and saves the contact. The field is
 * found by case-insensitive display name when the control is created, and that result is reused on
 * every click.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Act.UI;
using Act.Framework;
using Act.Framework.Activities;
using Act.Framework.Contacts;
using Act.Framework.Histories;
using Act.Shared.ComponentModel;

namespace MideTro.Controls
{
	[CustomControl(true)]
	public class WelroNoWhiteboardClearButton : System.Windows.Forms.Button
	{
		ContactFieldDescriptor cfdWhiteboard;

		public WelroNoWhiteboardClearButton()
		{
			Text = "Clear Whiteboard";
		}
		protected override void OnCreateControl()
		{
				cfdWhiteboard = GetCFD("Whiteboard");
		}
		private ContactFieldDescriptor GetCFD(string field)
		{
			foreach(ContactFieldDescriptor cfd in ActApplication.Instance.ActFramework.Contacts.GetContactFieldDescriptors())
			{
				if(cfd.DisplayName.ToLower()==field.ToLower())
				
				{
					return cfd;
				}}
			// Returns null when no display name matches, so a later click throws inside its try
			// block.
			return null;}

		protected override void OnClick(System.EventArgs e)
		{
				
			try
			{
				Contact c =ActApplication.Instance.ApplicationState.CurrentContact;
				cfdWhiteboard.SetValue(c,"");
				c.Update();
			}
			catch (Exception ex)
			{
				// The message appears only when the field was found; if the lookup returned null,
				// the resulting exception is swallowed silently.
				if(cfdWhiteboard!=null)
					MessageBox.Show("Error while trying to reset the whiteboard field. "+ex.Message,"WelroNo",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
