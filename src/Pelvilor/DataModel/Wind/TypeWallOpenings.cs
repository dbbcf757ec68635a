/*
 * Opening cases serialized through EnumMember: OneWall is 0, TwoWalls is 1.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Wind
{
    [DataContract]
    public enum TypeWallOpenings
    {
        [EnumMember]
        OneWall = 0,
        [EnumMember]
        TwoWalls = 1
    }


}
