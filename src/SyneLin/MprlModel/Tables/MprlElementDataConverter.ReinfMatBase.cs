/*
 * Turns names given as text into members of the material library's enumerations for concrete
 * aggregate, stress-strain diagrams, reinforcement and prestressing steel, with separate
 * converters for the general, SIA, GFRP, ACI-suffixed and AUS enum sets. Each converter is a
 * private static member of this partial class that tests the input against fixed names in order
 * with string.Equals, an ordinal, case-sensitive comparison. Any text that matches no listed name,
 * including an empty string or different casing, falls through to the member returned by the last
 * statement. A null input throws NullReferenceException, because Equals is called on the string
 * itself.
 */
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;

namespace SyneLin.MprlModel.Tables
{
	public partial class MprlElementDataConverter
	{
		#region ReinfMatBase - from Cmd to CE

		/// <summary>
		/// Only the exact text "CrushedLimestone" or "Micaceous" selects those members, so
		/// "crushedlimestone", " Micaceous" or "" all return Quartzite.
		/// </summary>
		private static ConcAggregateTypeSIA ConvertConcAggregateTypeSIA(string str)
		{
			if (str.Equals(@"CrushedLimestone"))
				return ConcAggregateTypeSIA.CrushedLimestone;
			if (str.Equals(@"Micaceous"))
				return ConcAggregateTypeSIA.Micaceous;
			return ConcAggregateTypeSIA.Quartzite;
		}

		/// <summary>
		/// Uses a different aggregate enum from the SIA converter, with its own names; "Micaceous"
		/// matches nothing here and returns Quartzite.
		/// </summary>
		private static CI.StructModel.Libraries.Material.GFRP.ConcAggregateTypeGFRP ConvertConcAggregateTypeGFRP(string str)
		{
			if (str.Equals(@"Limestone"))
				return CI.StructModel.Libraries.Material.GFRP.ConcAggregateTypeGFRP.Limestone;
			if (str.Equals(@"Sandstone"))
				return CI.StructModel.Libraries.Material.GFRP.ConcAggregateTypeGFRP.Sandstone;
			if (str.Equals(@"Basalt"))
				return CI.StructModel.Libraries.Material.GFRP.ConcAggregateTypeGFRP.Basalt;
			return CI.StructModel.Libraries.Material.GFRP.ConcAggregateTypeGFRP.Quartzite;
		}

		/// <summary>
		/// Bilinear is returned for "Bilinear" and for every unrecognised value, so a mistyped
		/// "parabolic" silently becomes Bilinear.
		/// </summary>
		private static ConcDiagramType ConvertConcDiagramType(string str)
		{
			if (str.Equals(@"Parabolic"))
				return ConcDiagramType.Parabolic;
			if (str.Equals(@"DefinedByUser"))
				return ConcDiagramType.DefinedByUser;
			return ConcDiagramType.Bilinear;
		}

		/// <summary>
		/// "A", "a" and any other text not exactly "B" or "C" all map to ReinfClass.A.
		/// </summary>
		private static ReinfClass ConvertReinfClass(string str)
		{
			if (str.Equals(@"B"))
				return ReinfClass.B;
			if (str.Equals(@"C"))
				return ReinfClass.C;
			return ReinfClass.A;
		}

		/// <summary>
		/// Follows the same name rules as ConvertReinfClass but returns the SIA enum type, which is
		/// a separate type and not interchangeable with ReinfClass.
		/// </summary>
		private static ReinfClassSIA ConvertReinfClassSIA(string str)
		{
			if (str.Equals(@"B"))
				return ReinfClassSIA.B;
			if (str.Equals(@"C"))
				return ReinfClassSIA.C;
			return ReinfClassSIA.A;
		}

		/// <summary>
		/// Three names are checked explicitly; BaseOnRebar is the fallback, so "BaseOnRebar" and an
		/// empty string give the same result.
		/// </summary>
		private static ReinfType ConvertReinfType(string str)
		{
			if (str.Equals(@"DecoiledRods"))
				return ReinfType.DecoiledRods;
			if (str.Equals(@"WireFabrics"))
				return ReinfType.WireFabrics;
			if (str.Equals(@"LatticeGirders"))
				return ReinfType.LatticeGirders;
			return ReinfType.BaseOnRebar;
		}

		/// <summary>
		/// Mirrors ConvertReinfType name for name, producing the SIA enum instead.
		/// </summary>
		private static ReinfTypeSIA ConvertReinfTypeSIA(string str)
		{
			if (str.Equals(@"DecoiledRods"))
				return ReinfTypeSIA.DecoiledRods;
			if (str.Equals(@"WireFabrics"))
				return ReinfTypeSIA.WireFabrics;
			if (str.Equals(@"LatticeGirders"))
				return ReinfTypeSIA.LatticeGirders;
			return ReinfTypeSIA.BaseOnRebar;
		}

		/// <summary>
		/// Two-way choice: only the exact text "HotRolled" yields HotRolled, and everything else,
		/// including "hotrolled", yields ColdWorked.
		/// </summary>
		private static ReinfFabrication ConvertReinfFabrication(string str)
		{
			if (str.Equals(@"HotRolled"))
				return ReinfFabrication.HotRolled;
			return ReinfFabrication.ColdWorked;
		}

		/// <summary>
		/// Same two-way rule as ConvertReinfFabrication, for the SIA fabrication enum.
		/// </summary>
		private static ReinfFabricationSIA ConvertReinfFabricationSIA(string str)
		{
			if (str.Equals(@"HotRolled"))
				return ReinfFabricationSIA.HotRolled;
			return ReinfFabricationSIA.ColdWorked;
		}

		/// <summary>
		/// The first name must match letter for letter as written,
		/// "BilinerWithOutAnInclinedTopBranch"; for example "BilinearWithOutAnInclinedTopBranch"
		/// matches neither check and returns BilinearWithAnInclinedTopBranch.
		/// </summary>
		private static ReinfDiagramType ConvertReinfDiagramType(string str)
		{
			if (str.Equals(@"BilinerWithOutAnInclinedTopBranch"))
				return ReinfDiagramType.BilinerWithOutAnInclinedTopBranch;
			if (str.Equals(@"DefinedByUser"))
				return ReinfDiagramType.DefinedByUser;
			return ReinfDiagramType.BilinearWithAnInclinedTopBranch;
		}

		/// <summary>
		/// Only "Ribbed" is tested; any other text gives Plain.
		/// </summary>
		private static ReinfBarSurface ConvertReinfBarSurface(string str)
		{
			if (str.Equals(@"Ribbed"))
				return ReinfBarSurface.Ribbed;
			return ReinfBarSurface.Plain;
		}

		/// <summary>
		/// Five names are tested one after another; PlainRoundWire needs no check of its own
		/// because it is the fallback for all other text.
		/// </summary>
		private static PrestressSteelType ConvertPrestressSteelType(string str)
		{
			if (str.Equals(@"IndentedWire"))
				return PrestressSteelType.IndentedWire;
			if (str.Equals(@"Strand"))
				return PrestressSteelType.Strand;
			if (str.Equals(@"PlainRoundBar"))
				return PrestressSteelType.PlainRoundBar;
			if (str.Equals(@"RibbedBar"))
				return PrestressSteelType.RibbedBar;
			if (str.Equals(@"CompactedStrand"))
				return PrestressSteelType.CompactedStrand;
			return PrestressSteelType.PlainRoundWire;
		}

		/// <summary>
		/// Accepts only "Strand" and "Bar"; names valid for the general converter, such as
		/// "IndentedWire" or "RibbedBar", return Wire here.
		/// </summary>
		private static CI.StructModel.Libraries.Material.American.PrestressSteelTypeACI ConvertPrestressSteelTypeACI(string str)
		{
			if (str.Equals(@"Strand"))
				return CI.StructModel.Libraries.Material.American.PrestressSteelTypeACI.Strand;
			if (str.Equals(@"Bar"))
				return CI.StructModel.Libraries.Material.American.PrestressSteelTypeACI.Bar;
			return CI.StructModel.Libraries.Material.American.PrestressSteelTypeACI.Wire;
		}

		/// <summary>
		/// PlainRoundWire is returned both for its own name and for any unmatched text, so
		/// "IndentedWire" or "PlainRoundBar" also produce PlainRoundWire.
		/// </summary>
		private static CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS ConvertPrestressingReinforcementType(string str)
		{
			if (str.Equals(@"PlainRoundWire"))
				return CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS.PlainRoundWire;
			if (str.Equals(@"Strand"))
				return CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS.Strand;
			if (str.Equals(@"CompactedStrand"))
				return CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS.CompactedStrand;
			if (str.Equals(@"RibbedBar"))
				return CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS.RibbedBar;
			return CI.StructModel.Libraries.Material.AUS.PrestressingReinforcementTypeAUS.PlainRoundWire;
		}

		/// <summary>
		/// Uses the same three-way rule as the ACI converter ("Strand", "Bar", otherwise Wire),
		/// producing the SIA enum.
		/// </summary>
		private static PrestressSteelTypeSIA ConvertPrestressSteelTypeSIA(string str)
		{
			if (str.Equals(@"Strand"))
				return PrestressSteelTypeSIA.Strand;
			if (str.Equals(@"Bar"))
				return PrestressSteelTypeSIA.Bar;
			return PrestressSteelTypeSIA.Wire;
		}

		/// <summary>
		/// Indented and Ribbed are tested; Plain covers "Plain" and every other value.
		/// </summary>
		private static SurfaceCharacteristicType ConvertSurfaceCharacteristicType(string str)
		{
			if (str.Equals(@"Indented"))
				return SurfaceCharacteristicType.Indented;
			if (str.Equals(@"Ribbed"))
				return SurfaceCharacteristicType.Ribbed;
			return SurfaceCharacteristicType.Plain;
		}

		/// <summary>
		/// Same names and fallback as ConvertSurfaceCharacteristicType, for the ACI-suffixed enum
		/// in the American namespace.
		/// </summary>
		private static CI.StructModel.Libraries.Material.American.SurfaceCharacteristicTypeACI ConvertSurfaceCharacteristicTypeACI(string str)
		{
			if (str.Equals(@"Indented"))
				return CI.StructModel.Libraries.Material.American.SurfaceCharacteristicTypeACI.Indented;
			if (str.Equals(@"Ribbed"))
				return CI.StructModel.Libraries.Material.American.SurfaceCharacteristicTypeACI.Ribbed;
			return CI.StructModel.Libraries.Material.American.SurfaceCharacteristicTypeACI.Plain;
		}

		/// <summary>
		/// Same names and fallback again, for the SIA enum.
		/// </summary>
		private static SurfaceCharacteristicTypeSIA ConvertSurfaceCharacteristicTypeSIA(string str)
		{
			if (str.Equals(@"Indented"))
				return SurfaceCharacteristicTypeSIA.Indented;
			if (str.Equals(@"Ribbed"))
				return SurfaceCharacteristicTypeSIA.Ribbed;
			return SurfaceCharacteristicTypeSIA.Plain;
		}

		/// <summary>
		/// Four production names are tested; Hot is the fallback, so "Hot" and unknown text give
		/// the same result.
		/// </summary>
		private static ProductionType ConvertProductionType(string str)
		{
			if (str.Equals(@"Patented"))
				return ProductionType.Patented;
			if (str.Equals(@"ColdDrawn"))
				return ProductionType.ColdDrawn;
			if (str.Equals(@"StressRelieved"))
				return ProductionType.StressRelieved;
			if (str.Equals(@"LowRelaxation"))
				return ProductionType.LowRelaxation;
			return ProductionType.Hot;
		}

		/// <summary>
		/// Same five-way mapping as ConvertProductionType, targeting the ProductionType enum in the
		/// American namespace.
		/// </summary>
		private static CI.StructModel.Libraries.Material.American.ProductionType ConvertProductionTypeACI(string str)
		{
			if (str.Equals(@"Patented"))
				return CI.StructModel.Libraries.Material.American.ProductionType.Patented;
			if (str.Equals(@"ColdDrawn"))
				return CI.StructModel.Libraries.Material.American.ProductionType.ColdDrawn;
			if (str.Equals(@"StressRelieved"))
				return CI.StructModel.Libraries.Material.American.ProductionType.StressRelieved;
			if (str.Equals(@"LowRelaxation"))
				return CI.StructModel.Libraries.Material.American.ProductionType.LowRelaxation;
			return CI.StructModel.Libraries.Material.American.ProductionType.Hot;
		}

		/// <summary>
		/// "Patented" is not tested here, so it returns Hot, whereas ConvertProductionType and
		/// ConvertProductionTypeACI return Patented for the same text.
		/// </summary>
		private static CI.StructModel.Libraries.Material.AUS.ProductionTypeAUS ConvertProductionTypeAUS(string str)
		{
			if (str.Equals(@"ColdDrawn"))
				return CI.StructModel.Libraries.Material.AUS.ProductionTypeAUS.ColdDrawn;
			if (str.Equals(@"StressRelieved"))
				return CI.StructModel.Libraries.Material.AUS.ProductionTypeAUS.StressRelieved;
			if (str.Equals(@"LowRelaxation"))
				return CI.StructModel.Libraries.Material.AUS.ProductionTypeAUS.LowRelaxation;
			return CI.StructModel.Libraries.Material.AUS.ProductionTypeAUS.Hot;
		}

		/// <summary>
		/// Class1 is the fallback, so "Class1", "class2" or "Class4" all give Class1.
		/// </summary>
		private static RelaxationClassType ConvertRelaxationClassType(string str)
		{
			if (str.Equals(@"Class2"))
				return RelaxationClassType.Class2;
			if (str.Equals(@"Class3"))
				return RelaxationClassType.Class3;
			return RelaxationClassType.Class1;
		}

		/// <summary>
		/// Same three-class rule as ConvertRelaxationClassType, for the ACI-suffixed enum.
		/// </summary>
		private static CI.StructModel.Libraries.Material.American.RelaxationClassTypeACI ConvertRelaxationClassTypeACI(string str)
		{
			if (str.Equals(@"Class2"))
				return CI.StructModel.Libraries.Material.American.RelaxationClassTypeACI.Class2;
			if (str.Equals(@"Class3"))
				return CI.StructModel.Libraries.Material.American.RelaxationClassTypeACI.Class3;
			return CI.StructModel.Libraries.Material.American.RelaxationClassTypeACI.Class1;
		}

		/// <summary>
		/// Same three-class rule again, for the AUS enum.
		/// </summary>
		private static CI.StructModel.Libraries.Material.AUS.RelaxationClassTypeAUS ConvertRelaxationClassTypeAUS(string str)
		{
			if (str.Equals(@"Class2"))
				return CI.StructModel.Libraries.Material.AUS.RelaxationClassTypeAUS.Class2;
			if (str.Equals(@"Class3"))
				return CI.StructModel.Libraries.Material.AUS.RelaxationClassTypeAUS.Class3;
			return CI.StructModel.Libraries.Material.AUS.RelaxationClassTypeAUS.Class1;
		}

		/// <summary>
		/// Formula is returned for "Formula" and for any text other than exactly "Table" or "User".
		/// </summary>
		private static RelaxationTableECENType ConvertRelaxationTableECENType(string str)
		{
			if (str.Equals(@"Table"))
				return RelaxationTableECENType.Table;
			if (str.Equals(@"User"))
				return RelaxationTableECENType.User;
			return RelaxationTableECENType.Formula;
		}

		/// <summary>
		/// Same Table/User/Formula rule as the ECEN converter, for the ACI-suffixed relaxation
		/// table enum.
		/// </summary>
		private static CI.StructModel.Libraries.Material.American.RelaxationTableTypeACI ConvertRelaxationTableTypeACI(string str)
		{
			if (str.Equals(@"Table"))
				return CI.StructModel.Libraries.Material.American.RelaxationTableTypeACI.Table;
			if (str.Equals(@"User"))
				return CI.StructModel.Libraries.Material.American.RelaxationTableTypeACI.User;
			return CI.StructModel.Libraries.Material.American.RelaxationTableTypeACI.Formula;
		}

		/// <summary>
		/// Same Table/User/Formula rule, for the AUS relaxation table enum.
		/// </summary>
		private static CI.StructModel.Libraries.Material.AUS.RelaxationTableTypeAUS ConvertRelaxationTableTypeAUS(string str)
		{
			if (str.Equals(@"Table"))
				return CI.StructModel.Libraries.Material.AUS.RelaxationTableTypeAUS.Table;
			if (str.Equals(@"User"))
				return CI.StructModel.Libraries.Material.AUS.RelaxationTableTypeAUS.User;
			return CI.StructModel.Libraries.Material.AUS.RelaxationTableTypeAUS.Formula;
		}

		/// <summary>
		/// Same Table/User/Formula rule, for the SIA relaxation table enum.
		/// </summary>
		private static RelaxationTableSIAType ConvertRelaxationTableSIAType(string str)
		{
			if (str.Equals(@"Table"))
				return RelaxationTableSIAType.Table;
			if (str.Equals(@"User"))
				return RelaxationTableSIAType.User;
			return RelaxationTableSIAType.Formula;
		}

		#endregion
	}
}
