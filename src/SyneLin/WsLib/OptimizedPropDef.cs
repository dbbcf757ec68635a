/*
 * Data contract naming an object and a property by string ids, with a property type and its values
 * kept as one string.
 */
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
    [DataContract]
    public class OptimizedPropDef
    {
        [DataMember]
        public string ObjectId { get; set; }
        [DataMember]
        public string PropertyId { get; set; }

        [DataMember]
        public OptimizedPropertyType PropertyType { get; set; }

        [DataMember]
        public string Values { get; set; }
    }
}
