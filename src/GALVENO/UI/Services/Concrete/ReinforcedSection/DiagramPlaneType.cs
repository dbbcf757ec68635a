/*
 * Names five diagram planes; members take the values 0 to 4 in order.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum DiagramPlaneType
    {
        NM, NMy, NMz, MyMz, EyEz
    }
}
