/*
 * A serializable record holding an id, a type name, a byte payload and an Empty flag, with a
 * deep-copy constructor and value comparison.
 */
using System;
using System.Runtime.Serialization;

using SyneLin.Common;

namespace SyneLin.WsLib
{
	[Serializable]
	[DataContract]
	public class DataRec
	{
		public DataRec()
		{
		}

		/// <summary>
		/// Copies the byte array so the two records never share a payload; src and src.Data must
		/// not be null.
		/// </summary>
		public DataRec(DataRec src)
		{
			Id = src.Id;
			Type = src.Type;
			Data = (byte[])src.Data.Clone();
			Empty = src.Empty;
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public byte[] Data { get; set; }

		[DataMember]
		public bool Empty { get; set; }

		/// <summary>
		/// The getter parses Type on every read, and unknown or null names give TypeValue.Object.
		/// </summary>
		public TypeValue TypeValue { get { return ParseType(Type); } set { Type = value.ToString(); } }

		public static TypeValue ParseType(string type)
		{
			TypeValue typeValue;
			// TryParse also accepts numeric text, so "3" yields value 3 whether or not a member
			// has that value.
			if (System.Enum.TryParse(type, out typeValue))
				return typeValue;
			return TypeValue.Object;
		}

		/// <summary>
		/// Compares Id, Type and the payload bytes while ignoring Empty; both Data arrays must be
		/// non-null.
		/// </summary>
		public bool Equals(DataRec src)
		{
			if (Id != src.Id)
				return false;

			if (Type != src.Type)
				return false;

			if (Data.Length != src.Data.Length)
				return false;

			for (int i = 0; i < Data.Length; i++)
			{
				if (Data[i] != src.Data[i])
					return false;
			}

			return true;
		}
	}
}
