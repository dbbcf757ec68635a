/*
 * Single-value wrapper classes, one per primitive kind, each with Value as its only data member so
 * a primitive can be serialized as an object. Equality is implemented explicitly for
 * IEquatable<object>, so it applies only when called through that interface; object.Equals is not
 * overridden. Most wrappers also implement IEmpty and mark the empty state with a sentinel value
 * instead of null.
 */
using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLib {
    [DataContract]
    public class DoubleParam : IEquatable<Object>, IEmpty {
        [DataMember]
        public double Value { get; set; }

        bool IEquatable<Object>.Equals(Object other) {
            DoubleParam r = other as DoubleParam;
            // The tolerance of 1e-10 treats values as equal when they differ by no more than that.
            // Example: 1.0 and 1.00000000005 compare equal, while 1.0 and 1.001 do not.
            if(Math.Abs(Value - r.Value) > 0.0000000001) return false;        //Musí byt porównávatelné se zápisem v XML
            return true;
        }

        bool IEmpty.IsEmpty() {
            // double.MinValue is the empty marker, so a real value equal to it cannot be told
            // apart from empty.
            return Value == double.MinValue;
        }

        void IEmpty.SetEmpty() {
            Value = double.MinValue;
        }

        public override string ToString() {
            return this.Value.ToString();
        }
    }

    [DataContract]
    public class IntParam : IEquatable<object>, IEmpty {
        [DataMember]
        public int Value { get; set; }

        bool IEquatable<object>.Equals(object other) {
            IntParam r = other as IntParam;
            return Value.Equals(r.Value);
        }

        bool IEmpty.IsEmpty() {
            // int.MinValue marks empty; a stored 0 is a real value.
            return Value == int.MinValue;
        }
        void IEmpty.SetEmpty() {
            Value = int.MinValue;
        }
        public override string ToString() {
            return this.Value.ToString();
        }
    }

    [DataContract]
    public class InsignedLongParam : IEquatable<object>, IEmpty {
        [DataMember]
        public ulong Value { get; set; }

        bool IEquatable<object>.Equals(object other) {
            var r = other as InsignedLongParam;
            return r != null && Value.Equals(r.Value);
        }

        bool IEmpty.IsEmpty() {
            // Zero is the empty marker, so a real value of 0 reads as empty.
            return Value == 0;
        }
        void IEmpty.SetEmpty() {
            Value = 0;
        }
        public override string ToString() {
            return this.Value.ToString();
        }
    }

    [DataContract]
    public class BoolParam : IEquatable<object> {
        [DataMember]
        public bool Value { get; set; }

        bool IEquatable<Object>.Equals(Object other) {
            BoolParam r = other as BoolParam;
            return Value.Equals(r.Value);
        }

        public override string ToString() {
            return this.Value.ToString();
        }
    }

    [DataContract]
    public class StringParam : IEquatable<Object>, IEmpty {
        [DataMember]
        public string Value { get; set; }

        bool IEquatable<Object>.Equals(Object other) {
            StringParam r = other as StringParam;
            return string.Equals(Value, r.Value);
        }

        bool IEmpty.IsEmpty() {
            // Only the empty string counts as empty; null does not.
            return Value == "";
        }

        void IEmpty.SetEmpty() {
            Value = "";
        }

        public override string ToString() {
            // Returns Value as is, which may be null.
            return Value;
        }
    }

    [DataContract]
    public class GuidParam : IEquatable<Object> {
        [DataMember]
        public Guid Value { get; set; }

        bool IEquatable<Object>.Equals(Object other) {
            GuidParam r = other as GuidParam;
            return Value.Equals(r.Value);
        }

        public override string ToString() {
            return Value.ToString();
        }
    }

    [DataContract]
    public class UnsignedLongParam : IEquatable<Object>, IEmpty {

        [DataMember]
        public ulong Value { get; set; }

        bool IEquatable<Object>.Equals(Object other) {
            UnsignedLongParam r = other as UnsignedLongParam;
            return Value.Equals(r.Value);
        }

        bool IEmpty.IsEmpty() {
            return Value == 0;
        }
        void IEmpty.SetEmpty() {
            Value = 0;
        }
        public override string ToString() {
            return this.Value.ToString();
        }
    }

    [DataContract]
    public class ObjectParam : IEquatable<Object> {
        /// <summary>
        /// Because Value is typed as object, the serializer must be able to resolve the runtime
        /// type of whatever it holds.
        /// </summary>
        [DataMember]
        public Object Value { get; set; }

        bool IEquatable<object>.Equals(object other) {
            ObjectParam r = other as ObjectParam;
            // Object.Equals copes with null values and otherwise uses the value's own Equals.
            return Object.Equals(Value, r.Value);
        }

        public override string ToString() {
            if(Value != null)
                return Value.ToString();
            return string.Empty;
        }
    }
}
