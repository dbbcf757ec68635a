/*
 * Steel grades numbered 0 to 3, so S300 is the default.
 */
namespace Pelvilor.DataModel.Profiles
{
    public enum SteelMaterial
    {
        S300 = 0,
        S350 = 1,
        S400 = 2,
        S450 = 3
    }
}
