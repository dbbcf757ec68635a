using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Mutators
{
    /// <summary>
    /// A mutator's changes: parameters of every property, parameters of some, and the data kept for
    /// some objects.
    /// </summary>
    public interface IPropertyMutatorOutput
    {
        IEnumerable<KeyValuePair<PropertyParameter, object>> GetGlobalParametersChanges();

        IEnumerable<(Property Property, IEnumerable<KeyValuePair<PropertyParameter, object>> Changes)> GetParametersChanges();

        IEnumerable<(object Object, IEnumerable<KeyValuePair<string, object>> Changes)> GetObjectUserDataChanges();
    }
}
