/*
 * Mezzanine floor module names numbered from 0 in declaration order.
 */
namespace Pelvilor.DataModel
{
    public enum MezzanineFloorModule
    {
        FLOOR_BEAM,
        FLOOR_STRUCTURE,
        Support,
        Floor,
        SelfLocked,
        FireBeam
    }
}
