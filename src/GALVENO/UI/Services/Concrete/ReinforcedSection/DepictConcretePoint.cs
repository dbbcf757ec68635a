/*
 * Three depiction choices for concrete points: none, inside or outside.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum DepictConcretePoint
    {
        eNoDepict,
        eInside,
        eOutside
    }
}
