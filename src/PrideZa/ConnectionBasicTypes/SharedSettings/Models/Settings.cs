using PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings;
using System;

namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models
{
	/// <summary>
	/// Coloors in report
	/// </summary>
	public enum ColoursType
	{
		/// <summary>
		/// Black and white
		/// </summary>
		BlackAndWhite,

		/// <summary>
		/// Full colors
		/// </summary>
		FullColour
	}

	/// <summary>
	/// Formulas in connection report type
	/// </summary>
	public enum FormulasType
	{
		/// <summary>
		/// Turned off
		/// </summary>
		Disabled,

		/// <summary>
		/// Extreme
		/// </summary>
		Extreme,

		/// <summary>
		/// All
		/// </summary>
		All
	}

	/// <summary>
	/// Explanations in connection report type
	/// </summary>
	public enum ExplanationsType
	{
		/// <summary>
		/// Turned off
		/// </summary>
		Disabled,

		/// <summary>
		/// After each table
		/// </summary>
		AfterEachTable,

		/// <summary>
		/// Sumarize to onw table
		/// </summary>
		SummarizedInOneTable
	}

	/// <summary>
	/// Bill of materials type
	/// </summary>
	public enum BomType
	{
		/// <summary>
		/// Turned off
		/// </summary>
		Disabled,

		/// <summary>
		/// Table
		/// </summary>
		Table,

		/// <summary>
		/// Drawings
		/// </summary>
		Drawings
	}

	/// <summary>
	/// Report ranges types
	/// </summary>
	public enum ReportRangeType
	{
		/// <summary>
		/// Current connection
		/// </summary>
		Current,

		/// <summary>
		/// All connections
		/// </summary>
		All,

		/// <summary>
		/// Only selected connections
		/// </summary>
		Selected,
	}

	/// <summary>
	/// Report type of individual sections
	/// </summary>
	[Flags]
	public enum ReportType
    {
		/// <summary>
		/// Brief
		/// </summary>
		Brief = 1,

		/// <summary>
		/// One page
		/// </summary>
		OnePage = 2,

		/// <summary>
		/// Detailed
		/// </summary>
		Detailed = 4,

		/// <summary>
		/// Bill of materials
		/// </summary>
		BOM = 8,
	}

	///<summary>
	/// 3D model of connection types
	/// </summary>
	[Flags]
	public enum DrawingsModelTypes
	{
		/// <summary>
		/// Value none
		/// </summary>
		None = 0,
		/// <summary>
		/// Axonometric
		/// </summary>
		Axonometric = 1,

		/// <summary>
		/// X axis
		/// </summary>
		X = 2,

		/// <summary>
		/// Y axis
		/// </summary>
		Y = 4,

		/// <summary>
		/// Z axis
		/// </summary>
		Z = 8,

		/// <summary>
		/// CrossSections
		/// </summary>
		CrossSections = 16,

		/// <summary>
		/// In gallery
		/// </summary>
		Gallery = 32,

		/// <summary>
		/// Section
		/// </summary>
		Sections = 64,
	}

	///<summary>
	/// Result in the table type
	/// </summary>
	[Flags]
	public enum DrawingsResultsTypes
    {
		/// <summary>
		/// Value none
		/// </summary>
		None = 0,
		/// <summary>
		/// Overall
		/// </summary>
		Overall = 1,

		/// <summary>
		/// Equivalent stress
		/// </summary>
		EquivalentStress = 2,

		/// <summary>
		/// Gallery
		/// </summary>
		Gallery = 4,
	}

	/// <summary>
	/// WeldAutodesign method
	/// </summary>
	public enum WeldAutodesignMethod
    {
		/// <summary>
		/// Full strenght
		/// </summary>
		FullStrength,
		/// <summary>
		/// Min ductility
		/// </summary>
		MinDuctility,
		/// <summary>
		/// Full strenght with overstrength factor
		/// </summary>
		FullStrengthWithOverstrengthFactor,
		/// <summary>
		/// Capacity estimation
		/// </summary>
		CapacityEstimation
	}

	/// <summary>
	/// Pre-qualified connection type
	/// </summary>
	public enum PrequalifiedConnectionType
	{
		/// <summary>
		/// Invalid connection
		/// </summary>
		Invalid,

		/// <summary>
		/// Reduced beam section
		/// </summary>
		ReducedBeamSection,

		/// <summary>
		/// BoltedUnstiffenedExtendedEndPlate_4E
		/// </summary>
		BoltedUnstiffenedExtendedEndPlate_4E,

		/// <summary>
		/// BoltedStiffenedExtendedEndPlate_4ES
		/// </summary>
		BoltedStiffenedExtendedEndPlate_4ES,

		/// <summary>
		/// BoltedStiffenedExtendedEndPlate_8ES
		/// </summary>
		BoltedStiffenedExtendedEndPlate_8ES,

		/// <summary>
		/// BoltedFlangePlate
		/// </summary>
		BoltedFlangePlate,

		/// <summary>
		/// WeldedUnreinforcedFlangeWeldedWeb
		/// </summary>
		WeldedUnreinforcedFlangeWeldedWeb,

		/// <summary>
		/// Double T
		/// </summary>
		DoubleTee,
	}

	/// <summary>
	/// Frame type according to requirements for special or intermediate moment frames 
	/// OR it also can be set as invalid if it is not a moment frame design connection
	/// </summary>
	public enum MomentFrameSystem
    {
		/// <summary>
		/// Invalid connection type
		/// </summary>
		Invalid,

		/// <summary>
		/// Intermediate connection
		/// </summary>
		Intermediate,

		/// <summary>
		/// Special connection
		/// </summary>
		Special
	}
}
