namespace Instances
{
    /// <summary>
    /// The purlins module's hidden string table, read by number. The table is not held here, so
    /// nothing is decoded: every number gives its own number as text, a name that no property,
    /// argument or label has, so the view models' name tests match nothing and do not throw.
    /// </summary>
    internal static class StringTable
    {
        internal static string DecodeString(int id) => id.ToString();
    }
}
