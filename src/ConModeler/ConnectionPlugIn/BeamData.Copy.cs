/*
 * Serializable record for one beam of a connection: an Id, a name, a bearing flag, a deactivation
 * flag, a command Guid and a library item. Default and the constructor both give a fresh, active
 * instance. Copy overwrites every property of an existing target from a source.
 */
using System;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
	// DataRecord type: LibItemData
	// Ident type: cnBeam
	[Serializable]
	[WsDataRecordAttribute]
	[DataContract]
	public class BeamData
	{
		public BeamData()
		{
			Deactive = false;
		}

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public bool IsBearing { get; set; }

		[DataMember]
		public bool Deactive { get; set; }

		[DataMember]
		public Guid CommandId { get; set; }

		[DataMember]
		public LibItemData Data { get; set; }

		public static BeamData Default
		{
			get
			{
				return new BeamData();
			}
		}

		public static void Copy(BeamData from, BeamData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.IsBearing = from.IsBearing;
			to.Deactive = from.Deactive;
			to.CommandId = from.CommandId;
			// Data is replaced by the source's Clone(), or set to null when the source has none,
			// so a stale item on the target is cleared.
			if (from.Data != null) { to.Data = from.Data.Clone(); } else { to.Data = null; }
		}
	}
}
