namespace App
{
    /// <summary>
    /// The licence code's hidden string table, read by number. The table is not held here, so
    /// nothing is decoded: every number gives null.
    /// </summary>
    internal static class StringTable
    {
        internal static string GetString(int index) => null;
    }
}
