/*
 * Lists girder kinds numbered from 0, so Doubled is the default.
 */
namespace Pelvilor.DataModel
{
    public enum GirderTypeEnum
    {
        Doubled, 
        Single,
        Lattice,
        ScrewedSideways,
        TypeOne,
        TypeTwo,
        WeldedSideways,
        ShearBearing
    }
}
