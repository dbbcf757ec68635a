namespace Instances
{
    /// <summary>
    /// The purlins module's hidden string table, read by number. The table is not held here, so
    /// nothing is decoded: every number gives null.
    /// </summary>
    internal static class StringTable
    {
        internal static string DecodeString(int id) => null;
    }
}
