/*
 * Strut kinds: HCS is 0, ASB is 1, then Z and U.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum StrutType
    {
        HCS = 0,
        ASB = 1,
        Z,
        U
    }
}
