/*
 * Floor loading area categories numbered from 0; Universal.LoadingArea is a separate enum with
 * other members.
 */
namespace Pelvilor.DataModel.MezzanineFloors
{
    public enum LoadingArea
    {
        LivingArea,
        ShoppingArea,
        StorageArea,
        Permanent,
        TemporaryA,
        TemporaryB,
        Offices,
        Area6to10p,
        FloorArea,
        RoofArea,
        RoofAndFloorArea
    }
}
