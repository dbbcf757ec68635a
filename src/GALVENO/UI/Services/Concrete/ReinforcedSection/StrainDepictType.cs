/*
 * Strain display level: none, extremes only, or all.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum StrainDepictType
    {
        eNoStrainDepict,
        eExtremeDepict,
        eAllDepict
    }
}
