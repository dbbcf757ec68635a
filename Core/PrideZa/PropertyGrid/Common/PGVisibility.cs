using System;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// Why a property is not shown: hidden by its data, or by its collapsed group.
    /// </summary>
    [Flags]
    public enum PGVisibility
    {
        Visible = 0,
        Hidden = 1,
        CollapsedByExpander = 2
    }
}
