/*
 * A data-contract description of one item: id, type name, display texts, unit, enum entries,
 * converter names and setup bytes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SyneLin.WsLib
{
	[DataContract]
	public class DefineRec
	{
		public DefineRec()
		{
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Type { get; set; }

		[DataMember]
		public string Header { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public int Unit { get; set; }

		[DataMember]
		public List<EnumRec<string>> EnumDef { get; set; }

		[DataMember]
		public string ValueConverter { get; set; }

		[DataMember]
		public string ConverterParameter { get; set; }

		/// <summary>
		/// Not a DataMember, so it is lost on serialization and must be set again afterwards.
		/// </summary>
		public Type TypeOf { get; set; }

		[DataMember]
		public byte[] Setup { get; set; }

		public TypeValue TypeValue
		{
			get
			{
				// IsDefined matches member names only and is case-sensitive, so "double" or "3"
				// map to Object; a null Type throws ArgumentNullException.
				if (Enum.IsDefined(typeof(TypeValue), Type))
				{
					return (TypeValue)Enum.Parse(typeof(TypeValue), Type);
				}
				else
				{
					return TypeValue.Object;
				}
			}
			set { Type = value.ToString(); }
		}
	}
}
