using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.DataAccess
{
    /// <summary>
    /// What setting a property did: the object that now stands for the one set (a new one for an
    /// immutable object), the other properties it changed, or that all must be read again.
    /// </summary>
    public sealed record SetResult(object Instance = null, IEnumerable<Property> SideEffects = null, bool RefreshAll = false);
}
