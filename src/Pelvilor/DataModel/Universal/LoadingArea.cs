/*
 * Loading area kinds numbered from 0; the first three names match MezzanineFloors.LoadingArea, but
 * this is a separate type.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum LoadingArea
    {
        LivingArea, ShoppingArea, StorageArea,
        Athena,
        CategoryA,
        CategoryC,
        CornerX,
        CornerXY,
        CornerY,
        Delta,
        Gamma,
        Roof,
        Leeward,
        Windward,
        Both
    }
}
