namespace Licensing
{
    /// <summary>
    /// The licensing code's hidden string table, read by number. The table is not held here, so
    /// nothing is decoded: Get gives null for every number, GetString empty text (the licence
    /// client's log formats, file names and exception data keys read through it).
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string Get(int index) => null;

        internal static string GetString(int index) => string.Empty;

        /// <summary>
        /// The licence validator's reading of the table: empty text.
        /// </summary>
        internal static string c4c187dda3d9676fbcd6f9d6cf5af44bc(int index) => string.Empty;
    }
}
