/*
 * Column cross-section kinds numbered from IPE = 1 up to 14, so the default value 0 names no
 * member.
 */
namespace Pelvilor.DataModel.MezzanineFloors
{
    public enum CrossSectionTypeOfColumn
    {
        IPE = 1,
        HEA,
        SHS_a,
        SHS_b,
        TopFlange_CutByBeam,
        SHS,
        RHS,
        RectangularTube,
        SquareTube,
        Tube,
        TubeWith2Ch,
        SHS_CVUT,
        SHS_Equal_IPE,
        SHS_Not_Equal_IPE
    }
}
