/*
 * Serializable pair of a value of any type and its display text; ToString returns the text, so
 * string conversion shows the description.
 */
using System.Runtime.Serialization;

namespace SyneLin.WsLib {
    [DataContract]
    public class EnumRec<T> {
        public EnumRec() {
        }

        public EnumRec(T value, string description) {
            Value = value;
            Description = description;
        }

        [DataMember]
        public T Value { get; set; }

        [DataMember]
        public string Description { get; set; }


        public override string ToString() {
            return Description.ToString();
        }
    }
}
