/*
 * Lists floor structure kinds numbered from 0, so BothSides is the default.
 */
namespace Pelvilor.DataModel
{
    public enum FloorStructureTypeEnum
    {
        BothSides,
        OneSide,
        SteelDeck,
        Independent,
        FX,
        Normal,
        ComposedBeamSetOfBeams
    }
}
