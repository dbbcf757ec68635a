using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// WallTransverse is written as "WallCross"; the other members are written by their own names.
    /// </summary>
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
        WallTransverse
    }


}
