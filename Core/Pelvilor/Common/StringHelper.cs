namespace Pelvilor.Common
{
    /// <summary>
    /// String checks used by the name and folder validations of the shell and the modules.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// True when the text holds any of the given characters.
        /// </summary>
        public static bool ContainsChar(string text, char[] chars)
        {
            return text != null && text.IndexOfAny(chars) >= 0;
        }
    }
}
