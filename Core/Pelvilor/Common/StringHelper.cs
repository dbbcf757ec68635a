using System.Globalization;

namespace Pelvilor.Common
{
    /// <summary>
    /// Small string checks and casing used by name validation and report headings.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// True when text holds any of the characters.
        /// </summary>
        public static bool ContainsChar(string text, char[] chars)
        {
            return text != null && text.IndexOfAny(chars) >= 0;
        }

        /// <summary>
        /// The text with its first letter in upper case; the rest stays as it is.
        /// </summary>
        public static string FirstLetterToUpper(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }
    }
}
