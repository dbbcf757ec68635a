/*
 * Three variants whose names match the ResultMNKappa presenters' ULS, Short and Long suffixes.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum MNKappaType
    {
        Uls,
        Short,
        Long
    }
}
