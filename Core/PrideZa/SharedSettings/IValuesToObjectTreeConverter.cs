using System.Collections.Generic;

namespace PrideZa.SharedSettings
{
    /// <summary>
    /// Builds an object tree from its leaf values in key order, and gives back the leaf values of a tree.
    /// </summary>
    public interface IValuesToObjectTreeConverter
    {
        T Convert<T>(IEnumerable<object> settingsValues);

        IEnumerable<object> ConvertBack(object objectTree);
    }
}
