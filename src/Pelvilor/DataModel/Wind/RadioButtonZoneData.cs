/*
 * Zone choices under DataContract; only the first four members carry EnumMember, and
 * WallTransverse is written under its EnumMember value instead of its name.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Wind
{
    [DataContract]
    public enum RadioButtonZoneData 
    {
        [EnumMember]
        Roof,
        [EnumMember]
        Overhang,
        [EnumMember]
        Wall,
        [EnumMember(Value = "WallCross")]
        WallTransverse, CaseA, CaseB, CaseC, CPNET, Zones, Border, WallAB, WallCD, SlopedULS, ClosedULS, ZoneF, Standard, Rotated, Other, FloorPlan, Custom, CpeeValues, Arbitrary
    }


}
