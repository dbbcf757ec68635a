namespace Licensing
{
    /// <summary>
    /// One of the translated grid texts that ResourceLocalizationManager picks for a hidden key. Which
    /// text it is stays hidden with the key: nothing is decoded, so it gives null.
    /// </summary>
    internal static class LocalizedTextHolder
    {
        internal static string Invoke() => null;
    }
}
