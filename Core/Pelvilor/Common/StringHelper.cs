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
        public static string FirstLetterToUpper(this string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return char.ToUpper(text[0], CultureInfo.CurrentCulture) + text.Substring(1);
        }

        /// <summary>
        /// The number the text ends with (the thickness of "Z200/1.5" is 1.5); 0 when it ends
        /// with no number.
        /// </summary>
        public static double GetNumberSuffix(this string text)
        {
            int start = text.Length;
            while (start > 0 && (char.IsDigit(text[start - 1]) || text[start - 1] == '.'))
            {
                start--;
            }

            return double.TryParse(text.Substring(start), NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number : 0;
        }
    }
}
