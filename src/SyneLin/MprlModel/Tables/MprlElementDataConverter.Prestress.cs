/*
 * Rebuilds a prestressing-steel material element from a flat list of named property descriptors.
 * ConvertMaterialPrestress indexes the descriptors by name, reads the country code and branches
 * into a CEN, SIA, ACI or AUS builder; each builder needs a fixed set of properties and returns
 * null if any is missing. The CEN, ACI and AUS builders call GetRelaxationTable to rebuild a user
 * relaxation table from indexed keys, and may attach an optional user relaxation class. After the
 * branch, the properties shared by every material are read, and the name and ids are copied or
 * generated. The remaining helpers map strings to cement-class and aggregate enums, with a
 * fallback value for any string they do not match.
 */
using CI;
using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.ECEN;
using CI.StructModel.Libraries.Material.SIA;
using CI.StructModel.Libraries.Material.GFRP;
using SyneLin.MprlModel;

using SyneLin.MprlModel.SteelStrands;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.MprlModel.Tables
{
    public partial class MprlElementDataConverter
	{
		/// <summary>
		/// Converts the Material Prestress
		/// </summary>
		/// <param name="source"></param>
		/// <returns></returns>
		private static IMprlElement ConvertMaterialPrestress(MprlElementData source)
		{
			// ToDictionary throws ArgumentException when two descriptors share a Name, so each
			// property name must occur only once in source.Data; later lookups go through this map
			// rather than scanning the list.
			var sourceData = source.Data.ToDictionary(it => it.Name, it => it);
			// A record without a country code yields null instead of an exception, the same way a
			// missing property does inside the branches.
			var prop_CountryCode = GetData(sourceData, "IMprlMaterial.CountryCode");
			if (prop_CountryCode == null)
				return null;

			IMprlElement ret = null;
			// Enum.Parse is case-sensitive by default and throws when the string is not a
			// CountryCode member name; a non-string Value becomes null through "as string" and
			// also makes it throw.
			var countryCode = (CountryCode)Enum.Parse(typeof(CountryCode), prop_CountryCode.Value as string);
			switch (countryCode)
			{
				// The CEN builder requires all sixteen of the properties read below, and two more
				// are optional.
				case CountryCode.CEN:
				{
					var material = new MprlSteelStrandsECEN();
					var prop_Diameter = GetData(sourceData, "IMprlSteelStrandsECEN.Diameter");
					var prop_Area = GetData(sourceData, "IMprlSteelStrandsECEN.Area");
					var prop_Calculate = GetData(sourceData, "IMprlSteelStrandsECEN.CalculateDependentValues");
					var prop_Fm = GetData(sourceData, "IMprlSteelStrandsECEN.Fm");
					var prop_Fp01 = GetData(sourceData, "IMprlSteelStrandsECEN.Fp01");
					var prop_Agt = GetData(sourceData, "IMprlSteelStrandsECEN.Agt");
					var prop_Fr = GetData(sourceData, "IMprlSteelStrandsECEN.Fr");
					var prop_Fpk = GetData(sourceData, "IMprlSteelStrandsECEN.Fpk");
					var prop_Fp01k = GetData(sourceData, "IMprlSteelStrandsECEN.Fp01k");
					var prop_Epsuk = GetData(sourceData, "IMprlSteelStrandsECEN.Epsuk");
					var prop_Type = GetData(sourceData, "IMprlSteelStrandsECEN.Type");
					var prop_Surface = GetData(sourceData, "IMprlSteelStrandsECEN.SurfaceCharacteristic");
					var prop_Production = GetData(sourceData, "IMprlSteelStrandsECEN.Production");
					var prop_DiagramType = GetData(sourceData, "IMprlSteelStrandsECEN.DiagramType");
					var prop_RelTableType = GetData(sourceData, "IMprlSteelStrandsECEN.RelaxationTableType");
					var prop_NumberOfWires = GetData(sourceData, "IMprlSteelStrandsECEN.NumberOfWires");

					// The check runs before any assignment, so a record missing one property
					// produces no partly filled material.
					if (prop_Diameter == null || prop_Area == null || prop_Fm == null || prop_Fp01 == null || prop_Agt == null || prop_Fr == null || prop_Fpk == null || 
						prop_Calculate == null || prop_Fp01k == null || prop_Epsuk == null || prop_Type == null || prop_Surface == null || prop_Production == null || prop_DiagramType == null || prop_RelTableType == null || prop_NumberOfWires == null)
						return null;

					// These are unboxing casts: a Value stored as a boxed int or float instead of
					// double throws InvalidCastException here.
					material.Diameter = (double)prop_Diameter.Value;
					material.Area = (double)prop_Area.Value;
					material.CalculateDependentValues = (bool)prop_Calculate.Value;
					material.Fm = (double)prop_Fm.Value;
					material.Fp01 = (double)prop_Fp01.Value;
					material.Agt = (double)prop_Agt.Value;
					material.Fr = (double)prop_Fr.Value;
					material.Fpk = (double)prop_Fpk.Value;
					material.Fp01k = (double)prop_Fp01k.Value;
					material.Epsuk = (double)prop_Epsuk.Value;
					material.Type = ConvertPrestressSteelType(prop_Type.Value as string);
					material.SurfaceCharacteristic = ConvertSurfaceCharacteristicType(prop_Surface.Value as string);
					material.Production = ConvertProductionType(prop_Production.Value as string);
					material.DiagramType = ConvertReinfDiagramType(prop_DiagramType.Value as string);
					material.RelaxationTableType = ConvertRelaxationTableECENType(prop_RelTableType.Value as string);
					material.NumberOfWires = (int)prop_NumberOfWires.Value;

					// A relaxation table object is always assigned, even when the record holds no
					// user table rows.
					material.RelaxationTable = GetRelaxationTable<MprlRelaxationTableECEN>(sourceData, "IMprlSteelStrandsECEN");
					var prop_ClassRelax = GetData(sourceData, "IMprlSteelStrandsECEN.UserRelaxation.Class");
					var prop_Ro1000 = GetData(sourceData, "IMprlSteelStrandsECEN.UserRelaxation.Ro1000");

					// The user relaxation is attached only when both class and Ro1000 are present;
					// either one alone is ignored without error.
					if (prop_ClassRelax != null && prop_Ro1000 != null)
					{
						var relax = new MprlRelaxationUserECEN();
						relax.RelaxationClass = ConvertRelaxationClassType(prop_ClassRelax.Value as string);
						relax.Ro1000 = (double)prop_Ro1000.Value;
						material.RelaxationUser = relax;
					}
					ret = material;
					break;
				}
				case CountryCode.SIA:
				{
					// The SIA builder looks up its ten required properties by scanning
					// source.Data, which gives the same result as the map when names are unique.
					// It reads no production type, relaxation table or user relaxation.
					var material = new MprlSteelStrandsSIA();
					var prop_Diameter = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Diameter");
					var prop_Area = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Area");
					var prop_NumberOfWires = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.NumberOfWires");
					var prop_Type = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Type");
					var prop_Fpk = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Fpk");
					var prop_Fp01k = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Fp01k");
					var prop_Epsuk = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.Epsuk");
					var prop_SurfaceCharacteristic = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.SurfaceCharacteristic");
					var prop_RelaxationTableType = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.RelaxationTableType");
					var prop_DiagramType = source.Data.FirstOrDefault((x) => x.Name == "IMprlSteelStrandsSIA.DiagramType");
					if (prop_Diameter == null || prop_Area == null || prop_NumberOfWires == null || prop_Type == null || 
						prop_Fpk == null || prop_Fp01k == null || prop_Epsuk == null || prop_SurfaceCharacteristic == null ||
						prop_RelaxationTableType == null || 
						prop_DiagramType == null)
						return null;

					material.Diameter = (double)prop_Diameter.Value;
					material.Area = (double)prop_Area.Value;
					material.NumberOfWires = (int)prop_NumberOfWires.Value;
					material.Type = ConvertPrestressSteelTypeSIA(prop_Type.Value as string);

					material.Fpk = (double)prop_Fpk.Value;
					material.Fp01k = (double)prop_Fp01k.Value;
					material.Epsuk = (double)prop_Epsuk.Value;
					material.SurfaceCharacteristic = ConvertSurfaceCharacteristicTypeSIA(prop_SurfaceCharacteristic.Value as string);
					material.RelaxationTableType = ConvertRelaxationTableSIAType(prop_RelaxationTableType.Value as string);
					
					material.DiagramType = ConvertReinfDiagramType(prop_DiagramType.Value as string);
					ret = material;
					break;
				}
				case CountryCode.ACI:
				{
					var prop_NumberOfWires = GetData(sourceData, "IMprlSteelStrandsACI.NumberOfWires");
					var prop_Diameter = GetData(sourceData, "IMprlSteelStrandsACI.Diameter");
					var prop_Area = GetData(sourceData, "IMprlSteelStrandsACI.Area");
					var prop_Fpy = GetData(sourceData, "IMprlSteelStrandsACI.Fpy");
					var prop_Fpu = GetData(sourceData, "IMprlSteelStrandsACI.Fpu");
					var prop_Epspu = GetData(sourceData, "IMprlSteelStrandsACI.Epspu");
					var prop_Type = GetData(sourceData, "IMprlSteelStrandsACI.Type");
					var prop_Production = GetData(sourceData, "IMprlSteelStrandsACI.Production");
					var prop_Diagram = GetData(sourceData, "IMprlSteelStrandsACI.DiagramType");
					var prop_Surface = GetData(sourceData, "IMprlSteelStrandsACI.SurfaceCharacteristic");
					var prop_RelTableType = GetData(sourceData, "IMprlSteelStrandsACI.RelaxationTableType");
					
					// The ACI builder requires these eleven properties; the user relaxation read
					// further down is optional.
					if (prop_NumberOfWires == null || prop_Diameter == null || prop_Area == null || prop_Fpy == null || prop_Fpu == null || prop_Epspu == null ||
						prop_Type == null || prop_Production == null || prop_Diagram == null || prop_Surface == null || prop_RelTableType == null)
						return null;

					// The casts and conversions run inside the object initializer, so a wrongly
					// typed Value throws before the material is assigned.
					var material = new MprlSteelStrandsACI()
					{
						NumberOfWires = (int)prop_NumberOfWires.Value,
						Diameter = (double)prop_Diameter.Value,
						Area = (double)prop_Area.Value,
						Fpy = (double)prop_Fpy.Value,
						Fpu = (double)prop_Fpu.Value,
						Epspu = (double)prop_Epspu.Value,
						Type = ConvertPrestressSteelTypeACI(prop_Type.Value as string),
						Production = ConvertProductionTypeACI(prop_Production.Value as string),
						DiagramType = ConvertReinfDiagramType(prop_Diagram.Value as string),
						SurfaceCharacteristic = ConvertSurfaceCharacteristicTypeACI(prop_Surface.Value as string),
						RelaxationTableType = ConvertRelaxationTableTypeACI(prop_RelTableType.Value as string),
						RelaxationTable = GetRelaxationTable<MprlRelaxationTableACI>(sourceData, "IMprlSteelStrandsACI")
					};

					var prop_ClassRelax = GetData(sourceData, "IMprlSteelStrandsACI.UserRelaxation.Class");
					var prop_Ro1000 = GetData(sourceData, "IMprlSteelStrandsACI.UserRelaxation.Ro1000");

					// Same optional pattern as CEN: both the class and Ro1000 keys must exist for
					// a user relaxation to be created.
					if (prop_ClassRelax != null && prop_Ro1000 != null)
					{
						material.RelaxationUser = new MprlRelaxationUserACI()
						{
							RelaxationClass = ConvertRelaxationClassTypeACI(prop_ClassRelax.Value as string),
							Ro1000 = (double)prop_Ro1000.Value
						};
					}
					ret = material;
					break;
				}
				case CountryCode.AUS:
				{
					var material = new MprlMaterialPrestressingAUS();

					var prop_Diameter = GetData(sourceData, "IMprlPrestressingAUS.Diameter");
					var prop_Area = GetData(sourceData, "IMprlPrestressingAUS.Area");
					var prop_Fpy = GetData(sourceData, "IMprlPrestressingAUS.Fpy");
					var prop_Fpb = GetData(sourceData, "IMprlPrestressingAUS.Fpb");
					var prop_EpsilonPb = GetData(sourceData, "IMprlPrestressingAUS.EpsilonPb");
					var prop_Type = GetData(sourceData, "IMprlPrestressingAUS.Type");
					var prop_Production = GetData(sourceData, "IMprlPrestressingAUS.Production");
					// This relaxation class and Rho1000 are required properties of the AUS
					// material, separate from the optional user relaxation read after the table.
					var prop_RelaxationClass = GetData(sourceData, "IMprlPrestressingAUS.RelaxationClass");
					var prop_Rho1000 = GetData(sourceData, "IMprlPrestressingAUS.Rho1000");
					var prop_RelaxationTableType = GetData(sourceData, "IMprlPrestressingAUS.RelaxationTableType");
					
					// RelaxationTableType is read below and is part of this check. A record
					// without it is rejected with null.
					if (prop_Diameter == null || prop_Area == null || prop_Fpy == null || prop_Fpb == null || prop_EpsilonPb == null ||
						prop_Type == null || prop_Production == null || prop_RelaxationClass == null || prop_Rho1000 == null || prop_RelaxationTableType == null)
						return null;

					material.Diameter = (double)prop_Diameter.Value;
					material.Area = (double)prop_Area.Value;
					material.Fpy = (double)prop_Fpy.Value;
					material.Fpb = (double)prop_Fpb.Value;
					material.EpsilonPb = (double)prop_EpsilonPb.Value;
					material.Type = ConvertPrestressingReinforcementType(prop_Type.Value as string);
					material.Production = ConvertProductionTypeAUS(prop_Production.Value as string);
					material.RelaxationClass = ConvertRelaxationClassTypeAUS(prop_RelaxationClass.Value as string);
					material.Rho1000 = (double)prop_Rho1000.Value;
					material.RelaxationTableType = ConvertRelaxationTableTypeAUS(prop_RelaxationTableType.Value as string);
					material.RelaxationTable = GetRelaxationTable<MprlRelaxationTableAUS>(sourceData, "IMprlPrestressingAUS");
					
					var prop_ClassRelax = GetData(sourceData, "IMprlPrestressingAUS.UserRelaxation.Class");
					// Unlike the CEN and ACI keys, this one ends in "Rho1000", matching the AUS
					// property name.
					var prop_Ro1000 = GetData(sourceData, "IMprlPrestressingAUS.UserRelaxation.Rho1000");

					if (prop_ClassRelax != null && prop_Ro1000 != null)
					{
						var relax = new MprlRelaxationUserAUS();
						relax.RelaxationClass = ConvertRelaxationClassTypeAUS(prop_ClassRelax.Value as string);
						relax.Rho1000 = (double)prop_Ro1000.Value;
						material.RelaxationUser = relax;
					}
					ret = material;
					break;
				}
				// Any other country code throws NotSupportedException, whereas missing properties
				// return null, so callers see two different failure modes.
				default:
					throw new NotSupportedException();
			}	

			if (ret != null)
			{
				var retMat = ret as IMprlMaterial;
				var prop_E = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.E");
				var prop_G = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.G");
				var prop_Poisson = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.Poisson");
				var prop_SpecificHeat = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.SpecificHeat");
				var prop_ThermalConductivity = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.ThermalConductivity");
				var prop_ThermalExpansion = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.ThermalExpansion");
				var prop_UnitMass = source.Data.FirstOrDefault((x) => x.Name == "IMprlMaterial.UnitMass");

				// If any of these seven shared properties is missing, the finished code-specific
				// material is discarded and null is returned.
				if (prop_E == null || prop_G == null || prop_Poisson == null || prop_SpecificHeat == null || prop_ThermalConductivity == null || prop_ThermalExpansion == null || prop_UnitMass == null)
					return null;

				ret.Name = source.Name;
				retMat.CountryCode = countryCode;
				retMat.E = (double)prop_E.Value;
				retMat.G = (double)prop_G.Value;
				retMat.Poisson = (double)prop_Poisson.Value;
				retMat.SpecificHeat = (double)prop_SpecificHeat.Value;
				retMat.ThermalConductivity = (double)prop_ThermalConductivity.Value;
				retMat.ThermalExpansion = (double)prop_ThermalExpansion.Value;
				retMat.UnitMass = (double)prop_UnitMass.Value;
				// An empty id is replaced by a fresh Guid, so converting the same record with
				// Guid.Empty twice gives two different ids; a non-empty id is kept as is.
				ret.UniqueElementId = source.UniqueElementId == Guid.Empty ? Guid.NewGuid() : source.UniqueElementId;
				ret.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
			}
			return ret;
		}


		/// <summary>
		/// Rebuilds a relaxation table from keys under "{materialType}.UserTableRelax". For
		/// example, with prefix IMprlSteelStrandsECEN and RatioCount 2, it reads ".0.Ratio",
		/// ".0.Final", ".1.Ratio" and ".1.Final", then each row's ".{i}.DeltaCount" and its
		/// ".{i}.Delta.{j}" entries, and finally the shared table under ".DeltaCount" and
		/// ".DeltaTable.{i}".
		/// </summary>
		private static T GetRelaxationTable<T>(IDictionary<string, PropertyDescriptor> dataMap, string materialType) where T: IMprlRelaxationTable, new()
		{
			var ret = new T();
			var prop_TableCount = GetData(dataMap, $"{materialType}.UserTableRelax.RatioCount");
			// A missing count, or a count of zero or less, returns the new empty T; the shared
			// delta table is read only when this count is positive.
			if (prop_TableCount != null && (int)prop_TableCount.Value > 0)
			{
				var prop_UseCommonDeltatTable = GetData(dataMap, $"{materialType}.UserTableRelax.OneDeltaTable");
				// A missing OneDeltaTable flag is treated as false.
				ret.UseCommonDeltatTable = prop_UseCommonDeltatTable != null && (bool)prop_UseCommonDeltatTable.Value;
				for (int i = 0; i < (int)prop_TableCount.Value; i++)
				{
					var prop_Ratio = GetData(dataMap, $"{materialType}.UserTableRelax.{i}.Ratio");
					var prop_FinalRelaxation = GetData(dataMap, $"{materialType}.UserTableRelax.{i}.Final");
					// A row missing either Ratio or Final is skipped, so RatioTable can end up
					// shorter than RatioCount, and later rows move down one position.
					if (prop_Ratio != null && prop_FinalRelaxation != null)
					{
						var ratioTable = new MprlRatioRelaxationTable()
						{
							Ratio = (double)prop_Ratio.Value,
							FinalRelaxation = (double)prop_FinalRelaxation.Value,
						};
						// The row is added to the list before its delta entries are read, so the
						// entries below fill the same object that is already in RatioTable.
						ret.RatioTable.Add(ratioTable);
						var prop_DeltaCount = GetData(dataMap, $"{materialType}.UserTableRelax.{i}.DeltaCount");
						// A row without a DeltaCount key simply gets no delta entries.
						if (prop_DeltaCount != null)
						{
							for (int j = 0; j < (int)prop_DeltaCount.Value; j++)
							{
								var prop_DeltaRatio = GetData(dataMap, $"{materialType}.UserTableRelax.{i}.Delta.{j}.Ratio");
								var prop_DeltaT = GetData(dataMap, $"{materialType}.UserTableRelax.{i}.Delta.{j}.T");
								if (prop_DeltaRatio != null && prop_DeltaT != null)
								{
									// The stored "Ratio" value becomes RelativeRelaxation and "T"
									// becomes DeltaT; pairs where either key is missing are
									// skipped.
									ratioTable.DeltaTable.Add(new MprlRatioDeltaTable()
									{
										DeltaT = (double)prop_DeltaT.Value,
										RelativeRelaxation = (double)prop_DeltaRatio.Value,
									});
								}
							}
						}
					}
				}

				// commom table
				var prop_CommonDeltaCount = GetData(dataMap, $"{materialType}.UserTableRelax.DeltaCount");
				// The shared delta table is filled whenever its count exists, whether
				// UseCommonDeltatTable is true or false.
				if (prop_CommonDeltaCount != null)
				{
					for (int i = 0; i < (int)prop_CommonDeltaCount.Value; i++)
					{
						var prop_CommonDeltaRatio = GetData(dataMap, $"{materialType}.UserTableRelax.DeltaTable.{i}.Ratio");
						var prop_CommonDeltaT = GetData(dataMap, $"{materialType}.UserTableRelax.DeltaTable.{i}.T");
						if (prop_CommonDeltaRatio != null && prop_CommonDeltaT != null)
						{
							ret.CommonDeltaTable.Add(new MprlRatioDeltaTable()
							{
								DeltaT = (double)prop_CommonDeltaT.Value,
								RelativeRelaxation = (double)prop_CommonDeltaRatio.Value,
							});
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Converts the String to CIStruct type
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private static ConcCementClass ConvertConcCementClass(string str)
		{
			// string.Equals is an ordinal, case-sensitive comparison here: "R" maps to R, "N" to
			// N, and any other string, including "r" or an empty string, falls back to S; a null
			// str throws NullReferenceException.
			if (str.Equals("R"))
				return ConcCementClass.R;
			else if (str.Equals("N"))
				return ConcCementClass.N;
			else return ConcCementClass.S;
		}

		/// <summary>
		/// Uses the same "R"/"N" mapping with the S fallback as ConvertConcCementClass, applied to
		/// the SIA enum.
		/// </summary>
		private static ConcCementClassSIA ConvertConcCementClassSIA(string str)
		{
			if (str.Equals("R"))
				return ConcCementClassSIA.R;
			else if (str.Equals("N"))
				return ConcCementClassSIA.N;
			else return ConcCementClassSIA.S;
		}

		/// <summary>
		/// Uses the same "R"/"N" mapping with the S fallback, applied to the GFRP enum.
		/// </summary>
		private static ConcCementClassGFRP ConvertConcCementClassGFRP(string str)
		{
			if (str.Equals("R"))
				return ConcCementClassGFRP.R;
			else if (str.Equals("N"))
				return ConcCementClassGFRP.N;
			else return ConcCementClassGFRP.S;
		}

		private static ConcAggregateType ConvertConcAggregateType(string str)
		{
			// Only the exact names Limestone, Sandstone and Basalt are recognised; anything else,
			// such as "limestone" in lower case, maps to Default.
			if (str.Equals("Limestone"))
				return ConcAggregateType.Limestone;
			else if (str.Equals("Sandstone"))
				return ConcAggregateType.Sandstone;
			else if (str.Equals("Basalt"))
				return ConcAggregateType.Basalt;
			else
				return ConcAggregateType.Default;
		}
	}
}
