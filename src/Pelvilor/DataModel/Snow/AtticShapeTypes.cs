/*
 * Attic shape kinds; the EnumMember values give the text written on serialization, not the C#
 * names.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Snow
{
    [DataContract]
    public enum AtticShapeTypes
    {
        [EnumMember(Value = "Sedlo")]
        Duopich,
        [EnumMember(Value = "PlochaStrecha")]
        FlatRoof
    }


}
