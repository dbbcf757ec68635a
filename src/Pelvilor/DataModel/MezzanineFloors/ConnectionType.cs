/*
 * Connection kinds numbered from 0, so Cleat is the default.
 */
namespace Pelvilor.DataModel.MezzanineFloors
{
    public enum ConnectionType
    {
        Cleat,
        Fin,
        Welded,
        Bolted,
        Clamp,
        PinnedBoltAtBothSides
    }
}
