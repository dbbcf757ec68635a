/*
 * Chooses which models a time axis covers: none, the current one, or all.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum TimeAxisCssModelType
    {
        No,
        Current,
        All
    }
}
