/*
 * Puts ASB at 0 and HCS at 1, the reverse of Purlins.StrutType, so a cast between the two swaps
 * them.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum StrutsType
    {
        ASB, HCS, Profile
    }
}
