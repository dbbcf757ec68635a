/*
 * Only Longitudinal and Transverse carry EnumMember, so under the DataContract only these two can
 * be serialized.
 */
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Wind
{
    [DataContract]
    public enum EvlatraPickModel
    {
        [EnumMember]
        Longitudinal = 0,
        [EnumMember(Value = "Cross")]
        Transverse = 1,
        Internal, External, RightBays, Roof
    }


}
