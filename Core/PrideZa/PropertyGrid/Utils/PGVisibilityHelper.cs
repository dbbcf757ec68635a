using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Utils
{
    public static class PGVisibilityHelper
    {
        public const PGVisibility Visible = PGVisibility.Visible;

        /// <summary>
        /// The visibility with its group collapsed or expanded; why else it is hidden stays.
        /// </summary>
        public static PGVisibility ChangeByExpander(PGVisibility visibility, bool isCollapsed)
            => isCollapsed ? visibility | PGVisibility.CollapsedByExpander : visibility & ~PGVisibility.CollapsedByExpander;
    }
}
