using System;

namespace CI.Common
{
    public static class TextTools
    {
        /// <summary>
        /// A version as the about box and the failure reports show it: its four numbers, or "" for none.
        /// </summary>
        public static string FormatData(Version version)
        {
            return version?.ToString() ?? string.Empty;
        }
    }
}
