namespace Pelvilor.DataModel.MezzanineFloors
{
    public enum CrossSectionTypeOfColumn
    {
        /// <summary>
        /// Values start at 1, so default 0 matches no named member.
        /// </summary>
        IPE = 1,
        HEA,
        SHS_a,
        SHS_b,
        TopFlange_CutByBeam
    }
}
