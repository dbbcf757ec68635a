using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The user selected objects (none for an empty selection).
    /// </summary>
    public sealed record SetObjectsAction(IReadOnlyList<object> Objects, RefreshMode RefreshMode = RefreshMode.Full);
}
