/*
 * A modal check-list dialog: the caller fills NoteValues, shows the form, and on OK reads
 * GetCheckedNotesText. CheckOnClick makes a single click toggle an item's check. The checked text
 * follows the list's order, not the order in which items were checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MideTro.Storage;

namespace WelroNo.ActPlugin
{
    /// <summary>
    /// Lists a note's values with check boxes. OK closes with DialogResult.OK, Cancel with
    /// DialogResult.Cancel; GetCheckedNotesText joins the checked values with new lines.
    /// </summary>
    public class InsertNotesForm : Form
    {
        internal ConfigurationStore notesData;
        private CheckedListBox listNotes;
        private Button cmdOk;
        private Button cmdCancel;

        public InsertNotesForm()
        {
            InitializeComponent();
        }

        public List<string> NoteValues
        {
            // Returns a new list; changing it does not change the dialog.
            get { return listNotes.Items.Cast<string>().ToList(); }
            set
            {
                listNotes.Items.Clear();
                // Replaces every item, so all earlier checks are lost; a null value throws.
                listNotes.Items.AddRange(value.ToArray());
            }
        }

        public string GetCheckedNotesText()
        {
            // With nothing checked this gives an empty string.
            return string.Join(Environment.NewLine, listNotes.CheckedItems.Cast<string>());
        }

        private void InitializeComponent()
        {
            listNotes = new CheckedListBox();
            cmdOk = new Button();
            cmdCancel = new Button();
            SuspendLayout();
            listNotes.CheckOnClick = true;
            listNotes.Location = new Point(12, 12);
            listNotes.Name = "listNotes";
            listNotes.Size = new Size(360, 214);
            listNotes.TabIndex = 0;
            cmdOk.DialogResult = DialogResult.OK;
            cmdOk.Location = new Point(216, 232);
            cmdOk.Name = "cmdOk";
            cmdOk.Size = new Size(75, 23);
            cmdOk.TabIndex = 1;
            cmdOk.Text = ResourceStrings.Strings.GetCmdOk();
            cmdCancel.DialogResult = DialogResult.Cancel;
            cmdCancel.Location = new Point(297, 232);
            cmdCancel.Name = "cmdCancel";
            cmdCancel.Size = new Size(75, 23);
            cmdCancel.TabIndex = 2;
            cmdCancel.Text = ResourceStrings.Strings.GetCmdCancel();
            AcceptButton = cmdOk;
            CancelButton = cmdCancel;
            ClientSize = new Size(384, 267);
            Controls.Add(listNotes);
            Controls.Add(cmdOk);
            Controls.Add(cmdCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "InsertNotesForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Insert Notes";
            ResumeLayout(false);
        }
    }
}
