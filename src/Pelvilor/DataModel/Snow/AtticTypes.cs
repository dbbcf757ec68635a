/*
 * Serializes Attic and Obstruction under their EnumMember values, not their C# names.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Snow
{
    [DataContract]
    public enum AtticTypes
    {
        [EnumMember(Value = "Atika")]
        Attic,
        [EnumMember(Value = "Prekazka")]
        Obstruction
    }


}
