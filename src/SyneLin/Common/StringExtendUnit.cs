/*
 * Extension method that places a unit shortcut in square brackets inside a label pattern.
 */
using SyneLin.Common;
using System;

namespace SyneLin.Common {
    public static class StringExtendUnit {
        public static string FormatUnit(this string shortCut, string pattern) {
            if (pattern == null) return null;

            // Turns the two-character text backslash-n into a real newline before splitting.
            pattern = pattern.Replace("\\n", "\n");
            // Example with shortCut m: Length splits into one part and gives Length [m]; Length
            // [mm] splits into three parts and gives Length [m]; a pattern with two bracket pairs
            // splits into five and is returned unchanged.
            var fullPattern = pattern.Split('[', ']');
            switch (fullPattern.Length) {
                case 0: return string.Format("[{0}]", shortCut);
                case 1:
                case 2: return string.Format("{0} [{1}]", fullPattern[0], shortCut);
                case 3: return string.Format("{0}[{1}]{2}", fullPattern[0], shortCut, fullPattern[2]);
                default: return pattern;
            }
        }
    }
}
