namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// The member a wind zone result is picked for (EvlatraZoneResult.MemberType): the eaves screen
    /// prefers the zone marked for the eaves beam on the roof, or on the wall and roof.
    /// </summary>
    public enum MemberTypes
    {
        EAVESBEAM_ROOF,
        EAVESBEAM_WALL_ROOF
    }
}
