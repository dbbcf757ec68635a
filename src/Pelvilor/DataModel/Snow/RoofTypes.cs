/*
 * Snow roof kinds serialized by EnumMember value; Duopich and FlatRoof share their values with
 * AtticShapeTypes.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Snow
{
    [DataContract]
    public enum RoofTypes
    {
        [EnumMember(Value = "Pult")]
        Monopich,
        [EnumMember(Value = "Sedlo")]
        Duopich,
        [EnumMember(Value = "PlochaStrecha")]
        FlatRoof
    }


}
