/*
 * Describes picklists for export, each with its edit flags and a list of items.
 */
using System.Collections.Generic;

using Act.Framework;

using System.Windows.Forms;

namespace Tables4Act.Export
{
    public class ActPickList
    {
        public string PicklistName { get; set; }
        public bool AllowEdit { get; set; }
        public bool AutomaticallyAddItems { get; set; }
        public List<PickListItemValue> Items { get; set; }

        public ActPickList()
        {
            Items = new List<PickListItemValue>();
        }

    }

    public class PickListItemValue
    {
        /// <summary>
        /// Typed as object, so the description and value can hold any kind of data.
        /// </summary>
        public object Description { get; set; }
        public object Value { get; set; }

    }
}
