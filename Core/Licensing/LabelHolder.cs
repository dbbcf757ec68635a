namespace Licensing
{
    /// <summary>
    /// Call proxy: string.Empty.
    /// </summary>
    internal static class LabelHolder
    {
        internal static string LabelText => string.Empty;
    }
}
