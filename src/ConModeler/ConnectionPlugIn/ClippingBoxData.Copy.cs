/*
 * Serializable clipping box around a plate selection: six extents, a reverse flag and four display
 * switches that start as on. Default gives a box with Back at 0.01 and the other five sides at
 * 0.2. Copy overwrites every property of an existing target from a source, including the four
 * switches.
 */
using System;
using System.Runtime.Serialization;
using SyneLin.Common;
using SyneLin.WsLib;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
	// DataRecord type: DataRecordVoid
	// Ident type: cnClippingBox
	[Serializable]
	[WsDataRecordAttribute]
	[DataContract]
	public class ClippingBoxData
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public SelectOpCmdWithFilterSwitchProp PlateIdent { get; set; }

		[DataMember]
		public double Left { get; set; }

		[DataMember]
		public double Top { get; set; }

		[DataMember]
		public double Right { get; set; }

		[DataMember]
		public double Bottom { get; set; }

		[DataMember]
		public double Front { get; set; }

		[DataMember]
		public double Back { get; set; }

		[DataMember]
		public bool Reverse { get; set; }

		public static void Copy(ClippingBoxData from, ClippingBoxData to)
		{
			to.Id = from.Id;
			to.Name = from.Name;
			to.Left = from.Left;
			to.Top = from.Top;
			to.Right = from.Right;
			to.Bottom = from.Bottom;
			to.Front = from.Front;
			to.Back = from.Back;
			to.Reverse = from.Reverse;
			to.PlateIdent = from.PlateIdent;

			//copy new flags
			to.ShowDimLines = from.ShowDimLines;
			to.ShowMembersLabels = from.ShowMembersLabels;
			to.ShowBoltsLabels = from.ShowBoltsLabels;
			to.ShowWeldsLabels = from.ShowWeldsLabels;
		}

		/// <summary>
		/// Builds a new box on each access; the four Show flags stay true through their property
		/// initializers, because the object initializer does not set them.
		/// </summary>
		public static ClippingBoxData Default
		{
			get
			{
				return new ClippingBoxData
				{
					Back = 0.01,
					Front = 0.2,
					Left = 0.2,
					Top = 0.2,
					Right = 0.2,
					Bottom = 0.2
				};
			}
		}

		/// <summary>
		/// Initializers run only when a constructor runs. A serializer that skips constructors, as
		/// DataContractSerializer does, leaves a flag that is missing from the payload at false
		/// rather than true.
		/// </summary>
		[DataMember]
		public bool ShowDimLines { get; set; } = true;

		[DataMember]
		public bool ShowMembersLabels { get; set; } = true;

		[DataMember]
		public bool ShowBoltsLabels { get; set; } = true;

		[DataMember]
		public bool ShowWeldsLabels { get; set; } = true;
	}
}
