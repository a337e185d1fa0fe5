/*
 * Edits a list of notes that is mirrored by index in a list box of names. Both are always added to
 * and removed from together, so an index into one is valid in the other. Selecting a name loads
 * that note into the name and values boxes, and edits there are written straight back into the
 * same NoteItem objects. GetConfiguration passes those note objects to a new ConfigurationItem.
 * The filling flag stops the text and selection events from feeding back into each other while the
 * code itself is changing the controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MideTro.QuickNotes;

namespace WelroNo.ActPlugin
{
    /// <summary>
    /// Edits the quick notes: a list of note names, the selected note's name, and its values one per
    /// line; notes are added and removed with the two buttons.
    /// </summary>
    public class ucQuickNotesConfig : UserControl
    {
        private readonly List<NoteItem> notes = new List<NoteItem>();
        private NoteItem current;
        /// <summary>
        /// True while the code itself sets controls, so their change events are not taken as user
        /// edits.
        /// </summary>
        private bool filling;
        private ListBox listNotes;
        private Label labelName;
        private TextBox textName;
        private Label labelValues;
        private TextBox textValues;
        private Button cmdAdd;
        private Button cmdRemove;

        public ucQuickNotesConfig()
        {
            InitializeComponent();
            // With nothing selected yet, this blanks the editors and disables them and the Remove
            // button.
            ShowNote();
        }

        public ConfigurationItem GetConfiguration()
        {
            ConfigurationItem configuration = new ConfigurationItem();
            configuration.Notes.AddRange(notes);
            return configuration;
        }

        public void SetConfiguration(ConfigurationItem configuration)
        {
            notes.Clear();
            listNotes.Items.Clear();
            foreach (NoteItem note in configuration.Notes)
            {
                notes.Add(note);
                listNotes.Items.Add(note.Name);
            }
            // Selects the first note. With an empty configuration, 0 is not below the count, so
            // nothing is selected and the editors stay disabled.
            SelectNote(0);
        }

        private void SelectNote(int index)
        {
            // An index past the end leaves the selection as it is; ShowNote still reloads the
            // editors from it.
            if (index < notes.Count)
            {
                listNotes.SelectedIndex = index;
            }
            ShowNote();
        }

        private void ShowNote()
        {
            filling = true;
            // Relies on notes and the list box sharing indexes; an index of -1 means no note is
            // shown.
            current = listNotes.SelectedIndex < 0 ? null : notes[listNotes.SelectedIndex];
            textName.Text = current == null ? "" : current.Name;
            textValues.Text = current == null ? "" : string.Join(Environment.NewLine, current.NoteValues);
            // Editing and removal are possible only while a note is shown.
            textName.Enabled = textValues.Enabled = cmdRemove.Enabled = current != null;
            filling = false;
        }

        private void listNotes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!filling)
            {
                ShowNote();
            }
        }

        private void textName_TextChanged(object sender, EventArgs e)
        {
            if (filling || current == null)
            {
                return;
            }
            current.Name = textName.Text;
            filling = true;
            // The list entry is found by the note's position. filling is set around the
            // replacement so any selection event it raises does not reload the text boxes under
            // the user's typing.
            listNotes.Items[notes.IndexOf(current)] = current.Name;
            filling = false;
        }

        private void textValues_TextChanged(object sender, EventArgs e)
        {
            if (filling || current == null)
            {
                return;
            }
            // Lines that are empty or only whitespace are dropped, and kept lines are not trimmed:
            // the lines "a", "" and " b" store the two values "a" and " b".
            current.NoteValues = textValues.Lines.Where(x => x.Trim().Length > 0).ToList();
        }

        private void cmdAdd_Click(object sender, EventArgs e)
        {
            NoteItem note = new NoteItem();
            note.Name = "New note";
            notes.Add(note);
            listNotes.Items.Add(note.Name);
            // Selecting the new last entry loads it into the editors; focusing and selecting the
            // name then lets the user type over "New note".
            SelectNote(notes.Count - 1);
            textName.Focus();
            textName.SelectAll();
        }

        private void cmdRemove_Click(object sender, EventArgs e)
        {
            // Reached only while a note is shown, since Remove is disabled otherwise, so index is
            // never -1 here.
            int index = notes.IndexOf(current);
            notes.RemoveAt(index);
            listNotes.Items.RemoveAt(index);
            // Moves to the previous note, or to the first. Removing index 2 selects index 1;
            // removing index 0 selects the new first note if any remain. With none left, nothing
            // is selected and the editors are disabled.
            SelectNote(Math.Max(0, index - 1));
        }

        private void InitializeComponent()
        {
            listNotes = new ListBox();
            labelName = new Label();
            textName = new TextBox();
            labelValues = new Label();
            textValues = new TextBox();
            cmdAdd = new Button();
            cmdRemove = new Button();
            SuspendLayout();
            listNotes.Location = new Point(0, 0);
            listNotes.Name = "listNotes";
            listNotes.Size = new Size(160, 290);
            listNotes.TabIndex = 0;
            listNotes.SelectedIndexChanged += new EventHandler(listNotes_SelectedIndexChanged);
            cmdAdd.Location = new Point(0, 298);
            cmdAdd.Name = "cmdAdd";
            cmdAdd.Size = new Size(75, 23);
            cmdAdd.TabIndex = 1;
            cmdAdd.Text = "Add";
            cmdAdd.Click += new EventHandler(cmdAdd_Click);
            cmdRemove.Location = new Point(85, 298);
            cmdRemove.Name = "cmdRemove";
            cmdRemove.Size = new Size(75, 23);
            cmdRemove.TabIndex = 2;
            cmdRemove.Text = "Remove";
            cmdRemove.Click += new EventHandler(cmdRemove_Click);
            labelName.Location = new Point(170, 0);
            labelName.Name = "labelName";
            labelName.Size = new Size(316, 16);
            labelName.Text = "Name:";
            textName.Location = new Point(170, 18);
            textName.Name = "textName";
            textName.Size = new Size(316, 20);
            textName.TabIndex = 3;
            textName.TextChanged += new EventHandler(textName_TextChanged);
            labelValues.Location = new Point(170, 46);
            labelValues.Name = "labelValues";
            labelValues.Size = new Size(316, 16);
            labelValues.Text = "Values, one per line:";
            textValues.AcceptsReturn = true;
            textValues.Location = new Point(170, 64);
            textValues.Multiline = true;
            textValues.Name = "textValues";
            textValues.ScrollBars = ScrollBars.Vertical;
            textValues.Size = new Size(316, 257);
            textValues.TabIndex = 4;
            textValues.TextChanged += new EventHandler(textValues_TextChanged);
            Controls.Add(listNotes);
            Controls.Add(cmdAdd);
            Controls.Add(cmdRemove);
            Controls.Add(labelName);
            Controls.Add(textName);
            Controls.Add(labelValues);
            Controls.Add(textValues);
            Name = "ucQuickNotesConfig";
            Size = new Size(486, 324);
            ResumeLayout(false);
        }
    }
}
