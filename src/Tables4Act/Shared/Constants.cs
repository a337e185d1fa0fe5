namespace Tables4Act.Shared
{
    public static class Constants
    {
        /// <summary>
        /// Appended to the database name to give the schema file that an external request imports.
        /// </summary>
        public const string TABLE_SCHEMA_EXPORT_FILENAME = ".schema";
    }
}
