/*
 * Holds the note list of one configuration and can build a starter configuration. The constructor
 * gives every instance an empty list, and Seed fills a new instance with two notes whose names
 * come from resource strings looked up by numeric id.
 */
namespace MideTro.QuickNotes
{
    using e;
    using System.Runtime.CompilerServices;

    public partial class ConfigurationItem
    {
        private System.Collections.Generic.List<NoteItem> notes;
        /// <summary>
        /// A partial method with no implementing declaration has its calls removed, so the
        /// constructor's call does nothing unless another part of the class supplies a body.
        /// </summary>
        partial void RegisterInstance(ConfigurationItem instance);

        public System.Collections.Generic.List<NoteItem> Notes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return notes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                notes = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationItem()
        {
            RegisterInstance(this);
            // Seed adds to this list right after construction, so it must not be left null here.
            Notes = new System.Collections.Generic.List<NoteItem>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConfigurationItem Seed()
        {
            ConfigurationItem configurationItem = new ConfigurationItem();
            NoteItem firstNote = new NoteItem();
            // SetName casts its arguments, so GetString must return a string here or the cast
            // throws.
            SetName(firstNote, GetString(1038));
            configurationItem.Notes.Add(firstNote);
            NoteItem secondNote = new NoteItem();
            SetName(secondNote, GetString(1056));
            configurationItem.Notes.Add(secondNote);
            return configurationItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return ResourceStrings.xr(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetName(object note, object name)
        {
            ((NoteItem)note).Name = (string)name;
        }
    }
}
