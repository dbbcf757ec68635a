/*
 * A keyed store of typed values in which Data maps ids to DataRec records. Each Read or Write
 * method wraps a record in a DataWrapper of a param type to deserialize it, read or set Value, and
 * serialize it back. Enums are stored as names in a StringParam, tagged Enum, or Object for the
 * Special variants. Data must be assigned before any read or write, since the default constructor
 * leaves it null. Clone makes a copy that shares no arrays or records with the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;
using System.Diagnostics;

namespace SyneLin.WsLib
{
	[Serializable]
	[DataContract]
	public class LibItemData
	{
		public LibItemData()
		{
		}

		[DataMember]
		public string ShortName { get; set; }

		[DataMember]
		public byte[] AddData { get; set; }

		[DataMember]
		public Dictionary<int, DataRec> Data { get; set; }

		/// <summary>
		/// MemberwiseClone copies ShortName and the references, and then AddData and every DataRec
		/// are replaced by copies, so edits to the clone never reach the original.
		/// </summary>
		public LibItemData Clone()
		{
			LibItemData copy = MemberwiseClone() as LibItemData;

			if (AddData != null)
				copy.AddData = AddData.Clone() as byte[];

			if (Data != null)
			{
				copy.Data = new Dictionary<int, DataRec>(Data.Count);
				foreach (var d in Data)
					copy.Data.Add(d.Key, new DataRec(d.Value));
			}

			return copy;
		}

		/// <summary>
		/// Only entries of this instance are checked: a key present only in src does not change the
		/// result, and ShortName and AddData are not compared.
		/// </summary>
		public bool Equals(LibItemData src)
		{
			foreach (var item in Data)
			{
				if (src.Data.ContainsKey(item.Key) == false)
					return false;

				if (!(item.Value.Equals(src.Data[item.Key])))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null for an absent id.
		/// </summary>
		private DataRec ReadData(int id, TypeValue type, bool btry = false)
		{
			DataRec data;
			Data.TryGetValue(id, out data);
			return data;
		}

		/// <summary>
		/// Creates an empty record tagged with type if the id is new; an existing record keeps its
		/// Type even when a different type is written to it.
		/// </summary>
		private DataRec WriteData(int id, TypeValue type)
		{
			DataRec data;
			if (!Data.TryGetValue(id, out data))
				Data.Add(id, data = new DataRec { Id = id, TypeValue = type });
			return data;
		}

		/// <summary>
		/// Leaves value untouched and returns false when the id is absent.
		/// </summary>
		public bool TryReadDouble(int id, ref double value)
		{
			DataRec data = ReadData(id, TypeValue.Double, true);
			if (data != null)
				value = new DataWrapper<DoubleParam>(data).Value.Value;
			return data != null;
		}

		/// <summary>
		/// For an absent id, DataWrapper starts from a new DoubleParam, so its initial Value is
		/// returned rather than an error; the other plain reads behave alike.
		/// </summary>
		public double ReadDouble(int id)
		{
			DataRec data = ReadData(id, TypeValue.Double);
			DataWrapper<DoubleParam> var = new DataWrapper<DoubleParam>(data);
			return var.Value.Value;
		}
		public bool TryReadBool(int id, ref bool value)
		{
			DataRec data = ReadData(id, TypeValue.Bool, true);
			if (data != null)
				value = new DataWrapper<BoolParam>(data).Value.Value;
			return data != null;
		}
		public bool ReadBool(int id)
		{
			DataRec data = ReadData(id, TypeValue.Bool);
			DataWrapper<BoolParam> var = new DataWrapper<BoolParam>(data);
			return var.Value.Value;
		}

		public int ReadInt(int id)
		{
			DataRec data = ReadData(id, TypeValue.Int);
			DataWrapper<IntParam> var = new DataWrapper<IntParam>(data);
			return var.Value.Value;
		}

		public string ReadString(int id)
		{
			DataRec dr = ReadData(id, TypeValue.String);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(dr);
			return var.Value.Value;
		}

		/// <summary>
		/// An absent id gives a new T.
		/// </summary>
		public T ReadObject<T>(int id) where T : class, new()
		{
			DataRec data = ReadData(id, TypeValue.Object);
			DataWrapper<T> dataT = new DataWrapper<T>(data);

			return dataT.Value;
		}

		/// <summary>
		/// The stored name is parsed case-sensitively; text that is neither a name nor a number of
		/// T throws.
		/// </summary>
		public T ReadEnum<T>(int id)
		{
			DataRec data = ReadData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			return (T)Enum.Parse(typeof(T), var.Value.Value);
		}
		public object ReadEnum(int id, Type enumType)
		{
			DataRec data = ReadData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);

			return Enum.Parse(enumType, var.Value.Value);
		}
		public string ReadEnum(int id)
		{
			DataRec data = ReadData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			return var.Value.Value;
		}

		/// <summary>
		/// The default is used only when the id is absent, and a present record is read whatever
		/// its tag.
		/// </summary>
		public bool ReadBoolOrDefault(int id, bool defaultValue)
		{
			return Data.ContainsKey(id) ? ReadBool(id) : defaultValue;
		}

		public bool TryReadEnum<T>(int id, out T value)
		{
			value = default(T);
			var data = ReadData(id, TypeValue.Enum, true);
			if (data != null)
			{
				var dw = new DataWrapper<StringParam>(data);
				value = (T)Enum.Parse(typeof(T), dw.Value.Value);
			}

			return data != null;
		}

		/// <summary>
		/// Uses the same storage as ReadEnum, but the record is tagged Object; pairs with
		/// WriteSpecialEnum.
		/// </summary>
		public T ReadSpecialEnum<T>(int id)
		{
			DataRec data = ReadData(id, TypeValue.Object);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			return (T)Enum.Parse(typeof(T), var.Value.Value);
		}

		/// <summary>
		/// The wrapper loads any existing payload, only Value is changed, and UpdateData writes the
		/// whole serialized param back into the record.
		/// </summary>
		public void WriteDouble(int id, double value)
		{
			DataRec data = WriteData(id, TypeValue.Double);
			DataWrapper<DoubleParam> var = new DataWrapper<DoubleParam>(data);
			var.Value.Value = value;
			var.UpdateData();
		}

		public void WriteBool(int id, bool value)
		{
			DataRec data = WriteData(id, TypeValue.Bool);
			DataWrapper<BoolParam> var = new DataWrapper<BoolParam>(data);
			var.Value.Value = value;
			var.UpdateData();
		}

		public void WriteInt(int id, int value)
		{
			DataRec data = WriteData(id, TypeValue.Int);
			DataWrapper<IntParam> var = new DataWrapper<IntParam>(data);
			var.Value.Value = value;
			var.UpdateData();
		}

		public void WriteString(int id, string value)
		{
			DataRec data = WriteData(id, TypeValue.String);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			var.Value.Value = value;
			var.UpdateData();
		}

		public void WriteEnum<T>(int id, T value)
		{
			DataRec data = WriteData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			var.Value.Value = value.ToString();
			var.UpdateData();
		}
		public void WriteEnum(int id, object value)
		{
			DataRec data = WriteData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			var.Value.Value = value.ToString();
			var.UpdateData();
		}
		/// <summary>
		/// Converts the number to enumType's member name, e.g. 2 becomes the name of the member
		/// with value 2; a number with no member is stored as its digits.
		/// </summary>
		public void WriteEnum(int id, int value, Type enumType)
		{
			DataRec data = WriteData(id, TypeValue.Enum);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			var.Value.Value = Enum.ToObject(enumType, value).ToString();
			var.UpdateData();
		}

		public void WriteSpecialEnum<T>(int id, T value)
		{
			DataRec data = WriteData(id, TypeValue.Object);
			DataWrapper<StringParam> var = new DataWrapper<StringParam>(data);
			var.Value.Value = value.ToString();
			var.UpdateData();
		}
		public void WriteObject<T>(int id, T value) where T : class, new()
		{
			DataRec data = WriteData(id, TypeValue.Object);
			DataWrapper<T> dataT = new DataWrapper<T>(data);
			// Replaces the deserialized value entirely, so the stored payload is exactly value
			// serialized.
			dataT.Value = value;
			dataT.UpdateData();
		}

		public bool ContainsId(int id)
		{
			return Data.ContainsKey(id);
		}

		public DataRec FindData(int id)
		{
			DataRec dataRec;
			Data.TryGetValue(id, out dataRec);
			return dataRec;
		}

		/// <summary>
		/// For an absent id FindData returns null, and reading its Data throws.
		/// </summary>
		public object ReadObject(int id, Type t)
		{
			return DataSerializer.ReadBIN(FindData(id).Data, t);
		}

		/// <summary>
		/// Calls are compiled only in DEBUG builds; throws TypeAccessException when t is not an
		/// enum type.
		/// </summary>
		[Conditional("DEBUG")]
		internal static void TestEnum(Type t)
		{
			if (t.BaseType != typeof(Enum))
				throw new TypeAccessException(t.FullName);
		}
	}
}
