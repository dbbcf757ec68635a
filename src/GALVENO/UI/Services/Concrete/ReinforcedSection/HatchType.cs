/*
 * Three area styles: no hatch, hatching or solid fill.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum HatchType
    {
        eNoHatch,
        eHatch,
        eFill
    }
}
