/*
 * Numbers wall cladding options by position, from Suspended = 0 to LiberatedSheeting = 15; No is
 * 2, so an unset field reads as Suspended.
 */
namespace Pelvilor.DataModel
{
    public enum WallCladdingType
    {
        /// <summary>
        /// Suspended is 0 and is the default value.
        /// </summary>
        Suspended,
        SelfBearing,
        No,
        Standard,
        SheetingSeleced,
        Sheeting,
        Panels,
        Eaves,
        InsulatedLight,
        Wbs,
        WithTrays,
        SandwichWallPanel,
        LightweightWall,
        Girt,
        Suspended_on_heavy_rail,
        LiberatedSheeting
    }
}
