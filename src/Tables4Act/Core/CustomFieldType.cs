/*
 * Lists the kinds of field a custom table can hold, each given a fixed integer value.
 */
namespace Tables4Act.Core {
    /// <summary>
    /// Enumerator for CTable field Types
    /// </summary>
    public enum CustomFieldType {
        /// <summary>
        /// Values run 0 to 21 with no gaps, so reordering members leaves stored numbers unchanged.
        /// </summary>
        Activity = 0,
        Character = 1,
        Uppercase = 2,
        Lowercase = 3,
        Memo = 4,
        Picture = 5,
        Url = 6,
        Email = 7,
        YesNo = 8,
        Date = 9,
        DateTime = 10,
        Time = 11,
        Decimal = 12,
        Number = 13,
        Currency = 14,
        Phone = 15,
        Calculated = 16,
        InitialCaps = 17,
        AnnualEvent = 18,
        TinyInt = 19,
        Progress = 20,
        Link = 21
    }
}
