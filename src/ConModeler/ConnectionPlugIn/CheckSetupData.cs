using System;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	public class CheckSetupData
	{
		[DataMember]
		public CheckSetupData.TypeTable SelectedTable { get; set; }

		[DataMember]
		public int ActualItemTable { get; set; }

		[DataMember]
		public int CurrentExtremCaseItemData { get; set; }

		[DataMember]
		public int ActualIdLoadCase { get; set; }

		[DataMember]
		public int ActualItemBucklingTable { get; set; }

		[DataMember]
		public CheckSetupData.TypeStiffness ActualStiffness { get; set; }

		/// <summary>
		/// Still a DataMember despite Obsolete, so it is still written and read; removing the
		/// attribute changes the saved data.
		/// </summary>
		[DataMember]
		[Obsolete]
		public CheckSetupData.TypeBoltTable ActualBoltTable { get; set; }

		/// <summary>
		/// DataContractSerializer writes these values by member name, so renaming a member,
		/// including spellings such as Bold, stops saved settings from loading. The names after
		/// FatigueCranes are the editor's names of the same tables; a value is written by its first name.
		/// </summary>
		public enum TypeTable
		{
			Summary,
			Analysis,
			Plate,
			Bold,
			PreBold,
			Anchor,
			Weld,
			ConBlock,
			BasePlateShear,
			StiffnessBending,
			Buckling,
			StiffnessAxial,
			TotalCapacity,
			PlateDeformation,
			BoltTimber,
			FatigueWeldSection,
			FatigueSections,
			FatigueBolts,
			FatigueAnchors,
			FatigueWelds,
			PlateFire,
			BoltFire,
			WeldFire,
			PlatesStiffness,
			PlatesSplice,
			Connector,
			AnchReinforced,
			FatigueCranes,
			Plates = Plate,
			Welds = Weld,
			Bolts = Bold,
			Anchors = Anchor,
			Block = ConBlock,
			TimberBolts = BoltTimber,
			SectionsFatigue = FatigueSections,
			BarsFatigue = FatigueCranes,
			CBFEM_WELDS_STIFFNESS = StiffnessBending,
			CBFEM_FASTENERS_AXIAL_STIFFNESS = StiffnessAxial
		}

		public enum TypeStiffness
		{
			Bending,
			Axial
		}

		public enum TypeBoltTable
		{
			Bolt,
			BoltPre,
			Anchor
		}
	}
}
