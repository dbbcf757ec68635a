namespace ConModeler.Report.HtmlReport
{
	using SyneLin.Connections.Data;
	using SyneLin.Connections.Model;
	using System;
	using System.Collections.Generic;
	using CI.StructModel.Libraries.Material;

	#region Bill of material BOM
	/// <summary>
	/// Structure holding information for Bill of material table.
	/// </summary>
	public class BOMData
	{
		/// <summary>
		/// Define default construcotr for BOMData
		/// </summary>
		public BOMData()
		{
			// The lists start empty, so callers can add items without null checks. Name stays null
			// until set.
			this.Welds = new List<WeldData>();
			this.Plates = new List<PlateData>();
			this.Bolts = new List<BoltData>();
			this.Beams = new List<BeamData>();
			// Plate ids are kept apart from the Plates list, and nothing here ties the two
			// together.
			this.PlateIDs = new List<Int32>();
		}

		/// <summary>
		/// Name of the node, if multiple designs are grouped per connection type
		/// </summary>
		public string Name { get; set; }
		public List<WeldData> Welds { get; set; }
		public List<PlateData> Plates { get; set; }
		public List<BoltData> Bolts { get; set; }
		public List<BeamData> Beams { get; set; }
		public List<int> PlateIDs { get; set; }

		/// <summary>
		/// Helper class, storing plate data
		/// </summary>
		public class PlateData
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			public PlateData()
			{
			}

			/// <summary>
			/// No unit is fixed here; the same values that fill the table are written to the
			/// report.
			/// </summary>
			public double Thickness { get; set; }

			public double Width { get; set; }

			public double Height { get; set; }

			public int Count { get; set; }

			/// <summary>
			/// File name of plate - used in case
			/// we want to show picture instead of
			/// given geometry
			/// </summary>
			public string PictureFileName { get; set; }

			/// <summary>
			/// Geometry of plate for 2D scene purpose
			/// </summary>
			public IPlate Source { get; set; }

			/// <summary>
			/// Replaces the Strike geometry for 2D scene presentation.
			/// For Strike geometry we say that 1 CompopnentObject 
			/// === 1 Cut
			/// So BOM needs to be updated accordingly and identical strikes 
			/// that in reality come from 1 object needs to be considered as 1
			/// </summary>
			public int Hashcode { get; set; }
		}

		/// <summary>
		/// Helper class storing welding data
		/// </summary>
		public class WeldData
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			public WeldData()
			{
				// Starts empty so that ids can be appended per weld group.
				this.WeldIDs = new List<Int32>();
			}

			/// <summary>
			/// Type of welding (FilletAccurateCalc, FilletApproximateCalc, etc.)
			/// </summary>
			public WeldTypeCode Type { get; set; }

			/// <summary>
			/// Weld size
			/// </summary>
			public double Size { get; set; }

			/// <summary>
			/// Length of the weld
			/// </summary>
			public double OverallLength { get; set; }

			/// <summary>
			/// Material of the weld
			/// </summary>
			public IMaterial Material { get; set; }

			/// <summary>
			/// Weld indices
			/// </summary>
			public List<int> WeldIDs { get; set; }
		}

		/// <summary>
		/// Helper class storing bolt data
		/// </summary>
		public class BoltData
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			public BoltData()
			{
			}
			/// <summary>
			/// Type of the bolt
			/// </summary>
			public string Type { get; set; }

			/// <summary>
			/// How many bolts are there in a connection
			/// </summary>
			public int Count { get; set; }

			/// <summary>
			/// Length of the bolt
			/// </summary>
			public double Length { get; set; }
		}

		/// <summary>
		/// An anchor is a bolt with an extra drill length. Being a BoltData, it can be stored in a
		/// bolt list, so code that needs the drill length must type-test each item.
		/// </summary>
		public sealed class AnchorData : BoltData
		{
			public AnchorData() { }
			public double DrillLength { get; set; }
		}

		/// <summary>
		/// Helper class storing beam data
		/// </summary>
		public class BeamData
		{
			/// <summary>
			/// Default constructor
			/// </summary>
			public BeamData()
			{
			}

			/// <summary>
			/// Cross section designation
			/// </summary>
			public string CrossSection { get; set; }

			/// <summary>
			/// Beam length
			/// </summary>
			public double Length { get; set; }
		}
	}
	#endregion
}
