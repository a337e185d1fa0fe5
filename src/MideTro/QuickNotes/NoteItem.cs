using System.Collections.Generic;

namespace MideTro.QuickNotes
{
    /// <summary>
    /// One quick note: its menu name and the text snippets it offers. Saved as JSON inside
    /// ConfigurationItem.Notes.
    /// </summary>
    public class NoteItem
    {
        public string Name { get; set; }
        public List<string> NoteValues { get; set; }

        public NoteItem()
        {
            NoteValues = new List<string>();
        }
    }
}
