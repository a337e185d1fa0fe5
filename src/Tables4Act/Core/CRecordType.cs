namespace Tables4Act.Core {
    /// <summary>
    /// This defines the table type a file belongs to
    /// </summary>
    public enum CRecordType {
        // CRM tables recordtype ids
        Contact = 0,
        /// <summary>
        /// Values are fixed ids; renumbering makes existing ids map to another kind.
        /// </summary>
        Group = 1,
        Company = 2,
        Opportunity = 3,

        /// <summary>
        /// Custom Tables recordtype id
        /// </summary>
        CustomTable = 4,
    }
}
