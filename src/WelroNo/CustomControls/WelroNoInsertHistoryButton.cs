/*
 * A button that saves the current contact with a Ctrl+S keystroke, then copies its Whiteboard
 * field text into a new history record. The field is found by case-insensitive display name when
 * the control is created. If no Whiteboard history type exists yet, one is created first as part
 * of a custom activity type. Errors at each stage are reported in message boxes.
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

namespace WelroNo.CustomControls
{
	[CustomControl(true)]
	public class WelroNoInsertHistoryButton : System.Windows.Forms.Button
	{
		private ContactFieldDescriptor cfdWhiteboard;
		public WelroNoInsertHistoryButton()
		{
			Text = "Insert History";
		}
		protected override void OnCreateControl()
		{
			this.cfdWhiteboard = GetCFD("Whiteboard");
		}

		private ContactFieldDescriptor GetCFD(string v)
		{
			foreach(ContactFieldDescriptor cfd in ActApplication.Instance.ActFramework.Contacts.GetContactFieldDescriptors())
				if(cfd.DisplayName.ToLower()==v.ToLower())
				{
					return cfd;
				}
			return null;
		}

		protected override void OnClick(System.EventArgs e)
		{
			try
			{
				// SendWait blocks until the keystroke is processed, so the save happens before the
				// field is read below.
				SendKeys.SendWait("^(s)");   // Save current contact
				Contact c = ActApplication.Instance.ApplicationState.CurrentContact;
				if(c!=null)
				{	
					// A null field value becomes an empty string, so the history is still written,
					// with empty text.
					string sText = GetValue(this.cfdWhiteboard,c);
					CreateHistory(c, sText);	// Create a history for an activity for this contact
					c.Update();
				}
			}
			catch (Exception ex)
			{
				if(this.cfdWhiteboard!=null)
					MessageBox.Show("Unknown error occured in MideTroInsertHistoryButton. "+ex.Message,"WelroNo",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
		private string GetValue(ContactFieldDescriptor cfdWhiteboard, Contact con)
		{
			object o = cfdWhiteboard.GetValue(con);
			if(o!=null) return o.ToString();
			return "";
		}
		private void CreateHistory(Contact con, string sText)
		{
			ActApplication actApp = ActApplication.Instance;
			HistoryType ht = actApp.ActFramework.Histories.GetHistoryType("Whiteboard");
			if(ht==null)
			{
				try
				{
					// Two history types are registered under the new activity type, and the lookup
					// after the insert picks up the one named Whiteboard.
					BareCustomHistoryType bareCH = new BareCustomHistoryType("Whiteboard","",HistoryClearType.AfterRead,true);
					BareCustomHistoryType bareCH2 = new BareCustomHistoryType("Whiteboard Not Completed","",HistoryClearType.AfterHistoryTypeCompleted,false);
					ActApplication.Instance.ActFramework.Activities.InsertCustomActivityType("Whiteboard","",Resource.act4icon,true,new BareCustomHistoryType[] {bareCH,bareCH2});
					ht = actApp.ActFramework.Histories.GetHistoryType("Whiteboard");
				}
				catch(Exception ex)
				{
					MessageBox.Show("Couldn't create the custom activity type called 'Whiteboard'. Please ensure you have the appropriate permissions. "+ex.Message,"MideTro",MessageBoxButtons.OK,MessageBoxIcon.Error);
					// Without a history type no record can be written, so the method stops here.
					return;
				}
			}	
			try
			{
				// History memo - (Text goes here)
				actApp.ActFramework.Histories.CreateHistory(con,Guid.Empty,ht,false,DateTime.Now,DateTime.Now,"Whiteboard",sText).Update();
			}
			catch(Exception exx)
			{
				MessageBox.Show("Error creating history. "+exx.Message,"MideTro",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
		}
	}
}
