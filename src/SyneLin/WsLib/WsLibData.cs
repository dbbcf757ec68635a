/*
 * Pairs a type id with a LibItemData and copies both deeply. Clone builds a new instance and Copy
 * overwrites an existing one, both cloning LibData so the two never share records.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.WsLib;
using SyneLin.Common;

namespace SyneLin.WsLib
{
	[Serializable]
	[DataContract]
	[WsDataRecord()]
	public class WsLibData
	{
		public WsLibData()
		{
			// A new instance starts with Guid.Empty and no data.
			TypeId = Guid.Empty;
			LibData = null;
		}

		[DataMember]
		public Guid TypeId { get; set; }

		[DataMember]
		public LibItemData LibData { get; set; }

		public WsLibData Clone()
		{
			WsLibData clone = new WsLibData();

			clone.TypeId = TypeId;
			if (LibData != null)
				clone.LibData = LibData.Clone();

			return clone;
		}

		public static void Copy(WsLibData from, WsLibData to)
		{
			to.TypeId = from.TypeId;
			// A null source LibData clears the target's instead of leaving the old one.
			if (from.LibData != null)
				to.LibData = from.LibData.Clone();
			else
				to.LibData = null;
		}

	}
}
