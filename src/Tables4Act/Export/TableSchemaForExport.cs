/*
 * Plain data carriers for a table schema: a table name with its list of field definitions, and a
 * named layout with its record type and raw layout data. Each field holds its type, precision,
 * length, default value and pick-list options. None of these types has behaviour of its own.
 * Fields starts as an empty list, so callers can add to it without a null check.
 */
using System.Collections.Generic;
using Tables4Act.Core;

namespace Tables4Act.Export
{
    public class TableSchemaForExport
    {
        public string TableName { get; set; }
        public List<TableField> Fields { get; set; }

        public TableSchemaForExport()
        {
            Fields = new List<TableField>();
        }
    }

    public class TableField
    {
        public string FieldName { get; set; }
        public string FieldDisplayName { get; set; }
        public CustomFieldType FieldType { get; set; }
        public bool IsCalculated { get; set; }
        public bool IsAllowBlank { get; set; }
        public bool IsTracked { get; set; }
        /// <summary>
        /// Typed as object, so the value's runtime type is whatever the caller stored; nothing here
        /// converts it.
        /// </summary>
        public object DefaultValue { get; set; }
        public int LeftPrecision { get; set; }
        public int RightPrecision { get; set; }
        public int Length { get; set; }
        public bool IsLinkedDropdown { get; set; }
        public string LinkedDropdown { get; set; }
        public bool IsLimitedToList { get; set; }
        public bool IsAllowMultiSelect { get; set; }
        public bool IsTypeAhead { get; set; }
        public bool IsDescriptionVisible { get; set; }
    }

    public class ActLayout
    {
        public string LayoutName { get; set; }
        public CRecordType LayoutType { get; set; }
        public string LayoutData { get; set; }
    }
}
