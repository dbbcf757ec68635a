/*
 * Stores typed values in a dictionary of records keyed by integer id; each record holds a type tag
 * and the value as binary XML bytes. LibItemData's write methods find or create a record, wrap it
 * in DataWrapper with a matching Param class, set the value and serialize it again. The read
 * methods wrap the stored record the same way and unwrap the Param's Value. Enums are stored as
 * their name text in a StringParam. WsLibData pairs a Guid with one LibItemData, and both classes
 * deep-copy their records so that clones share no byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace SyneLin.WsLib {
    [Serializable]
    [DataContract]
    public class DataRec {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public bool Empty { get; set; }

        public DataRec() { }
        public DataRec(DataRec src) {
            Id = src.Id;
            Type = src.Type;
            // The byte array is cloned, so changing the copy's bytes never alters the source
            // record.
            Data = (byte[])src.Data.Clone();
            Empty = src.Empty;
        }

        /// <summary>
        /// Typed view of the Type string; setting it stores the member name, so TypeValue.Int
        /// becomes the text Int.
        /// </summary>
        public TypeValue TypeValue {
            get { return ParseType(Type); }
            set { Type = value.ToString(); }
        }

        /// <summary>
        /// Any string that Enum.TryParse cannot match, null included, falls back to Object; numeric
        /// text also parses, so the text 2 gives the member with value 2.
        /// </summary>
        public static TypeValue ParseType(string type) {
            TypeValue t;
            if (Enum.TryParse(type, out t))
                return t;
            return TypeValue.Object;
        }

        /// <summary>
        /// Compares Id, Type and then the bytes one by one; Empty takes no part. Example: records
        /// with the same Id and Type but bytes {1,2} and {1,3} differ at index 1 and are unequal.
        /// </summary>
        public bool Equals(DataRec src) {
            if (Id != src.Id) return false;
            if (Type != src.Type) return false;
            if (Data.Length != src.Data.Length) return false;
            for (int i = 0; i < Data.Length; i++)
                if (Data[i] != src.Data[i]) return false;
            return true;
        }

        public override bool Equals(object obj) {
            // A null or non-DataRec argument gives false.
            return (obj as DataRec) != null ? Equals((DataRec)obj) : false;
        }

        public override int GetHashCode() {
            return HashCode.Combine(Id, Type, Data);
        }
    }


    [Serializable]
    [DataContract]
    public class WsLibData {
       
        [DataMember]
        public Guid TypeId { get; set; }
        
        [DataMember]
        public LibItemData LibData { get; set; }

        #region Constructor
        public WsLibData() {
            TypeId = Guid.Empty;
            LibData = null;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Deep copy: TypeId is copied by value and LibData is cloned record by record.
        /// </summary>
        public WsLibData Clone() {
            var r = new WsLibData() { TypeId = TypeId };
            if (LibData != null) {
                r.LibData = LibData.Clone();
            }
            return r;
        }

        /// <summary>
        /// Overwrites to in place; to receives its own clone of the data in from, so later edits to
        /// either one leave the other alone.
        /// </summary>
        public static void Copy(WsLibData from, WsLibData to) {
            to.TypeId = from.TypeId;
            to.LibData = from.LibData != null ? from.LibData.Clone() : null;
        }
        #endregion
    }

    [Serializable]
    [DataContract]
    public class LibItemData {

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public byte[] AddData { get; set; }

        [DataMember]
        public Dictionary<int, DataRec> Data { get; set; }

        #region Methods
        public LibItemData Clone() {
            // MemberwiseClone copies ShortName by reference, which is harmless for an immutable
            // string; both collections are then replaced by copies.
            var r = this.MemberwiseClone() as LibItemData;
            if (AddData != null) {
                r.AddData = AddData.Clone() as Byte[];
            }
            if (Data != null) {
                // Each record goes through DataRec's copy constructor, so no bytes are shared.
                // Example: cloning a three-entry dictionary yields three new DataRec objects under
                // the same keys.
                r.Data = new Dictionary<int, DataRec>(Data.Count);
                foreach (var x in Data) {
                    r.Data.Add(x.Key, new DataRec(x.Value));
                }
            }
            return r;
        }

        public bool Equals(LibItemData src) {
            // Every key of this instance must exist in src with an equal record.
            foreach (var x in Data) {
                if (src.Data.ContainsKey(x.Key) == false) return false;
                if(x.Value.Equals(src.Data[x.Key]) == false) return false;
            }
            return true;
        }

        #endregion

        #region Read Methods
        /// <summary>
        /// Returns the record stored under id, or null when there is none; the read methods treat
        /// null as a missing value.
        /// </summary>
        DataRec ReadData(int id, TypeValue type, bool btry = false) {
            Data.TryGetValue(id, out DataRec dr);
            return dr;
        }

        /// <summary>
        /// A missing id gets a new record of the given type, which the write then fills.
        /// </summary>
        DataRec WriteData(int id, TypeValue type) {
            // An existing record keeps its Type tag; the type passed in is used only when the
            // record is created.
            if (!Data.TryGetValue(id, out DataRec dr)) Data.Add(id, dr = new DataRec() { Id = id, TypeValue = type });
            return dr;
        }

        /// <summary>
        /// On a missing id, value keeps whatever the caller passed in, and ReadDoubleOrDefault uses
        /// this to supply its default.
        /// </summary>
        public bool TryReadDouble(int id, ref double value) {
            DataRec dr = ReadData(id, TypeValue.Double, true);
            if (dr != null) value = new DataWrapper<DoubleParam>(dr).Value.Value;
            return dr != null;
        }

        public double ReadDouble(int id) {
            // A missing id gives DataWrapper a null record, which falls back to a new DoubleParam,
            // so the result is 0 rather than an exception.
            DataWrapper<DoubleParam> d = new DataWrapper<DoubleParam>(ReadData(id, TypeValue.Double));
            return d.Value.Value;
        }

        public bool TryReadBool(int id, ref bool value) {
            DataRec dr = ReadData(id, TypeValue.Bool, true);
            if (dr != null) value = new DataWrapper<BoolParam>(dr).Value.Value;
            return dr != null;
        }

        public bool ReadBool(int id) {
            DataWrapper<BoolParam> d = new DataWrapper<BoolParam>(ReadData(id, TypeValue.Bool));
            return d.Value.Value;
        }

        public int ReadInt(int id) {
            // Missing ids behave as in ReadDouble: the result is the Param default, 0 here and
            // null for ReadString.
            DataWrapper<IntParam> d = new DataWrapper<IntParam>(ReadData(id, TypeValue.Int));
            return d.Value.Value;
        }

        public string ReadString(int id) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(ReadData(id, TypeValue.String, false));
            return d.Value.Value;
        }

        public T ReadObject<T>(int id) where T : class, new() {
            // A missing id yields a newly constructed T, not null; TryReadObject is the variant
            // that reports absence.
            var d = new DataWrapper<T>(ReadData(id, TypeValue.Object, false));
            return d.Value;
        }

        public bool TryReadObject<T>(int id, out T value) where T : class, new() {
            var dr = ReadData(id, TypeValue.Object, true);
            value = dr != null ? new DataWrapper<T>(dr).Value : null;
            return dr != null;
        }

        public T ReadEnum<T>(int id, TypeValue typeValue = TypeValue.Enum) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(ReadData(id, typeValue));
            // The stored text is the member name written by WriteEnum, and Enum.Parse turns it
            // back into a value of T.
            return (T)Enum.Parse(typeof(T), d.Value.Value);
        }

        public object ReadEnum(int id, Type enumType) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(ReadData(id, TypeValue.Enum));
            return Enum.Parse(enumType, d.Value.Value);
        }
        /// <summary>
        /// Returns the stored name text without converting it to an enum.
        /// </summary>
        public string ReadEnum(int id) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(ReadData(id, TypeValue.Enum));
            return d.Value.Value;
        }
        public bool ReadBoolOrDefault(int id, bool defaultValue) {
            // TryReadBool overwrites defaultValue only when the id exists, so the parameter
            // doubles as the result.
            TryReadBool(id, ref defaultValue);
            return defaultValue;
        }

        public int ReadIntOrDefault(int id, int defaultValue) {
            // The ContainsKey check is needed because ReadInt on a missing id returns 0, not the
            // default. Example: ReadIntOrDefault(4, 10) with no key 4 returns 10.
            if (Data.ContainsKey(id)) return ReadInt(id);
            return defaultValue;
        }

        public string ReadStringOrDefault(int id, string defaultValue) {
            if (Data.ContainsKey(id)) return ReadString(id);
            return defaultValue;
        }

        public double ReadDoubleOrDefault(int id, double defaultValue) {
            // Example: with no record 5, ReadDoubleOrDefault(5, 1.5) returns 1.5 unchanged.
            TryReadDouble(id, ref defaultValue);
            return defaultValue;
        }

        public T ReadEnumOrDefault<T>(int id, T defaultValue) {
            if (TryReadEnum<T>(id, out T value)) return value;
            return defaultValue;
        }

        /// <summary>
        /// value becomes default(T) on a missing id; the bool return tells that case apart from a
        /// stored member that equals the default.
        /// </summary>
        public bool TryReadEnum<T>(int id, out T value) {
            value = default(T);
            var dr = ReadData(id, TypeValue.Enum, true);
            if (dr != null) {
                DataWrapper<StringParam> d = new DataWrapper<StringParam>(dr);
                value = (T)Enum.Parse(typeof(T), d.Value.Value);
            }
            return dr != null;
        }

        /// <summary>
        /// Counterpart of WriteSpecialEnum: the same name text, but stored under the Object tag
        /// rather than Enum.
        /// </summary>
        public T ReadSpecialEnum<T>(int id) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(ReadData(id, TypeValue.Object));
            return (T)Enum.Parse(typeof(T), d.Value.Value);
        }
        #endregion

        #region Write Methods
        public void WriteDouble(int id, double value) {
            // Order matters: the wrapper first deserializes any existing bytes, then the value is
            // set, and UpdateData writes new bytes back; without UpdateData the record would stay
            // unchanged. Example: WriteDouble(3, 2.5) on an empty dictionary creates record 3
            // tagged Double and stores a serialized DoubleParam.
            DataWrapper<DoubleParam> d = new DataWrapper<DoubleParam>(WriteData(id, TypeValue.Double));
            d.Value.Value = value;
            d.UpdateData();
        }

        public void WriteBool(int id, bool value) {
            DataWrapper<BoolParam> d = new DataWrapper<BoolParam>(WriteData(id, TypeValue.Bool));
            d.Value.Value = value;
            d.UpdateData();
        }

        public void WriteInt(int id, int value) {
            DataWrapper<IntParam> d = new DataWrapper<IntParam>(WriteData(id, TypeValue.Int));
            d.Value.Value = value;
            d.UpdateData();
        }

        public void WriteString(int id, string value) {
            DataWrapper<StringParam> d = new DataWrapper<StringParam>(WriteData(id, TypeValue.String));
            d.Value.Value = value;
            d.UpdateData();
        }

        public void WriteEnum<T>(int id, T value, TypeValue typeValue = TypeValue.Enum) {
            // Stores value.ToString(), the member name, so ReadEnum<T> can parse it back; a value
            // with no named member is stored as its number text, which Enum.Parse also accepts.
            var d = new DataWrapper<StringParam>(WriteData(id, typeValue));
            d.Value.Value = value.ToString();
            d.UpdateData();
        }

        public void WriteEnum(int id, object value) {
            var d = new DataWrapper<StringParam>(WriteData(id, TypeValue.Enum));
            d.Value.Value = value.ToString();
            d.UpdateData();
        }
        public void WriteEnum(int id, int value, Type enumType) {
            var d = new DataWrapper<StringParam>(WriteData(id, TypeValue.Enum));
            // Enum.ToObject turns the integer into a value of enumType before it is named.
            // Example: 1 on an enum whose member with value 1 is Right stores the text Right.
            d.Value.Value = Enum.ToObject(enumType, value).ToString();
            d.UpdateData();
        }

        public void WriteSpecialEnum<T>(int id, T value) {
            // Tagged Object instead of Enum; ReadSpecialEnum is the matching reader.
            var d = new DataWrapper<StringParam>(WriteData(id, TypeValue.Object));
            d.Value.Value = value.ToString();
            d.UpdateData();
        }

        public void WriteObject<T>(int id, T value) where T : class, new() {
            var d = new DataWrapper<T>(WriteData(id, TypeValue.Object));
            // The given object replaces the wrapper's value and is serialized with the data
            // contract of T.
            d.Value = value;
            d.UpdateData();
        }
        #endregion

        #region Common methods
        public bool ContainsId(int id) {
            return Data.ContainsKey(id);
        }

        public DataRec FindData(int id) {
            Data.TryGetValue(id, out DataRec dr);
            return dr;
        }

        /// <summary>
        /// Deserializes the stored bytes as a type known only at run time; the id must exist,
        /// because FindData returns null for a missing one.
        /// </summary>
        public object ReadObject(int id, System.Type t) => DataSerializer.ReadBIN(FindData(id).Data, t);

        /// <summary>
        /// Conditional(DEBUG) removes calls to this method from builds without the DEBUG symbol, so
        /// the check runs only in debug builds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public static void TestEnum(Type t) {
            // Throws TypeAccessException with the type's full name when t is not an enum type.
            if (t.BaseType != typeof(Enum)) throw new TypeAccessException(t.FullName);

        }
    }
        #endregion
}
