/*
 * Wind roof types numbered by position from FlatRoof = 0, so None is 7 and not the default.
 * Inserting a member renumbers every later one, including those in the long single-line list.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum RadioButtonsRoofType 
    {
        FlatRoof,
        FlatRoofAtic,
        SaddleRoof,
        RackRoof,
        ArchedRoof,
        SaddleShed,
        Countertop,
        None,
        SaddleRoofNegative,
        Vertical_with_Overhang,
        Vertical_without_Overhang,
        MultiArch, DualArch, MonoPitched, MultiSpan, SingleMonopitch, DoublePitch, Hipped, Pyramid, Conical, StandingSeamMetalRoof, IsolatedPitchedRoof, CpnetRoof, notnull, nearlyflat, Shed, NewZenit, MonolithArc, GableAttic,
        TwoPitchITME, TwoPitchITMG,
        Domed,
        IE,
        DE
    }
}
