/*
 * Filters time-axis points: all, phase points only, or prestressing points only.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum TimeAxisPointType
    {
        All,
        Phase,
        Prestressing
    }
}
