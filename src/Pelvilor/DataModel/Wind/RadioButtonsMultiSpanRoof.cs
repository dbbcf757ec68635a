/*
 * Multi-span roof options numbered by position: OneSpan is 0 and the default, None is 4, and
 * SingleSlopedRoof, the last one, is 16.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum RadioButtonsMultiSpanRoof 
    {
        OneSpan,                //1 pole
        LastSpan,               //Posledni
        PenultimateSpan,        //Predposledni
        OtherSpan,
        None,
        Shed,
        TwoSpan,
        Corridor,
        RollerBearing,
        Double,
        BjoltBeamed,
        AdditionalSystems,
        Simple, Countertop, SymetricFinish, RoofMultiSpan110, SingleSlopedRoof
    }
}
