/*
 * Several names are aliases for ULS (0) and SLS (1); value 2 has no name, Deflection is 3 and
 * CZ_GZ_SLS is 4.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum CombinationType
    {
        ULS = 0,
        SLS = 1,
        Cnb_Type_0 = ULS,
        Swb_Cnb_Type_1 = SLS,
        Deflection = 3,
        CZ_GZ_SLS,
        StateAtBreakage = ULS,
        StateAtWorkability = SLS,
        SKSLS = 5,
        DeflectionULS,
        Atic,
        SST
    }
}
