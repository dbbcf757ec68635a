namespace Licensing
{
    /// <summary>
    /// The licensing code's hidden string table, read by number. The table is not held here, so
    /// nothing is decoded: every number gives null.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string Get(int index) => null;

        internal static string GetString(int index) => null;
    }
}
