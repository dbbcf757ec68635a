/*
 * Wraps a value with a category label. The helpers take that label from the first three characters
 * of a profile string.
 */
using System.ComponentModel;
using Pelvilor.DataModel.Profiles;

namespace Pelvilor.Common
{
    public class CategorizedItem
    {
        public CategorizedItem(string category, object item)
        {
            Category = category;
            Item = item;
        }

        public string Category { get; set; }
        public object Item { get; set; }
    }

    public static class ProfileViewHelper
    {
        /// <summary>
        /// Strings shorter than three characters make Substring throw. For "ABC12", the category is
        /// "ABC" and the item is the full string.
        /// </summary>
        public static CategorizedItem CreateViewItem(string profile)
        {
            return new CategorizedItem(profile.Substring(0, 3), profile);
        }
    }

    public static class ReferenceHeightViewHelper
    {
        public static CategorizedItem CreateViewItem(string profile)
        {
            var p = profile.Substring(0, 3);
            return new CategorizedItem(p, p);
        }
    }
}
