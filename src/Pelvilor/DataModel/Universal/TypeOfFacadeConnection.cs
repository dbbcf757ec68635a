/*
 * Facade connection kinds numbered 0 to 3, with Bolts2 as the default.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum TypeOfFacadeConnection
    {
        Bolts2, Bolts4,
        J, M
    }
}
