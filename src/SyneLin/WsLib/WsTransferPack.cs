/*
 * Binds a DataRec to a deserialized value: building a wrapper from a record reads its bytes into
 * Value, and UpdateData writes Value back as binary XML. LibValue is a plain container of public
 * fields.
 */
using System;
using SyneLin.Common;

namespace SyneLin.WsLib {
    public class LibValue {
        public int Id;
        public string Type;
        public object Value;
    }

    public class DataWrapper<V> where V : class, new() {
        public DataRec Data { get; private set; }

        public V Value { get; set; }

        public DataWrapper(DataRec data) {
            Data = data;
            // A null record or null bytes give a new V, so reads of missing ids see default
            // values.
            ReadValue();
        }

        public DataWrapper(int id, V value) {
            // Tags the record with the class name of V, for example IntParam.
            Data = new DataRec { Id = id, Type = typeof(V).Name };
            Value = value;
            UpdateData();
        }

        public void UpdateData() {
            // Must be called after changing Value; the record's bytes do not follow Value on their
            // own.
            Data.Data = DataSerializer<V>.WriteBIN(Value);
        }

        private void ReadValue() {
            if(Data != null && Data.Data != null)
                Value = DataSerializer<V>.ReadBIN(Data.Data);
            else
                Value = new V();
        }

        public TypeValue Type {
            get {
                // A class name in Data.Type, as the id/value constructor stores, reads as Object.
                return DataRec.ParseType(Data.Type);
            }

            set {
                Data.Type = value.ToString();
            }
        }

        public override string ToString() {
            return Value.ToString();
        }
    }
}
