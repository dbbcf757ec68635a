/*
 * Builds bolt assembly library data and its bolt grade material from MPRL library entries for a
 * connection's design code. GetBoltAssemblyData falls back to a per-code default assembly name,
 * which GetFastenerDataByName resolves to a table and an element.
 * CreateBoltAssemblyFromFastenerData then reads that element, builds the grade material and fills
 * the library data from the model bolt assembly that ConvertBoltAssembly produces. The conversion
 * picks a material factory and a material builder through two switches that must list the same
 * codes, because CreateMaterial casts the factory to the type GetMaterialFactory creates for that
 * code.
 */
using System;
using System.Linq;
using Unity;
using CI.Common;
using CI.StructModel.Sync;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlService;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using MprlToolsForMaterial2 = CI.StructModel.Libraries.Material.MprlToolsForMaterial2;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public static class ConnectionModelHelperLite
	{
		/// <summary>
		/// Returns only the bolt assembly from CreateBoltAssemblyFromFastenerData; the grade
		/// material is dropped. It returns null when the default name cannot be found or the
		/// element is missing from its table.
		/// </summary>
		public static BoltAssemblyData GetBoltAssemblyData(IUnityContainer container, FastenerMprlData mprlId, CodeType designCode, IMaterialContainerConversionTable convTable)
		{
			// A null reference is replaced by the default assembly name for the design code. If no
			// table for that code holds the name, mprlId stays null and the next call returns
			// null.
			if (mprlId == null) 
			{
				// Bolt asssembly in connection does not contain reference to bolt assembly => take a default bolt assembly
				var baName = GetDefaultBAName(designCode);
				mprlId = GetFastenerDataByName(designCode, baName);
			}
			var result = CreateBoltAssemblyFromFastenerData(container, mprlId, designCode, convTable);
			return result?.Item1;
		}

		/// <summary>
		/// Returns null when the reference is null or no element in its table has its name.
		/// Otherwise Item1 is the bolt assembly library data and Item2 is the grade material that
		/// the library data refers to.
		/// </summary>
		public static Tuple<BoltAssemblyData, MaterialData> CreateBoltAssemblyFromFastenerData(IUnityContainer container, FastenerMprlData mprlId, CodeType designCode, IMaterialContainerConversionTable convTable)
		{
			if (mprlId == null)
			{
				return null;
			}

			var libFactory = container.Resolve<FastenerLibFactory>();
			var boldAssemblyType = new Guid("82FA151D-FAF3-4EAC-BEB9-BF06FCE04910");
			IFastenerLibItem libData = libFactory.CreateType(boldAssemblyType);

			// The first element whose name matches is used, so duplicate names in one table
			// resolve to whichever element the service lists first. That element is then reloaded
			// in full by its unique id.
			var element = MprlSimpleService.GetMprlElements(mprlId.TableId).FirstOrDefault(ob => ob.Name == mprlId.Name);
			if (element == null)
			{
				return null;
			}
			var data = MprlSimpleService.GetMprlElement(mprlId.TableId, element.UniqueElementId);
			// This is a direct cast, so an element that is not a bolt assembly throws here instead
			// of returning null.
			var mat = (IBoltAssembly)data;

			var boltGrade = MprlSimpleService.GetMprlElement(mat.BoltGradeTableID, mat.BoltGradeID);
			// The material reference takes the caller's design code, not the country code stored
			// on the fastener element.
			var matMprl = new MaterialMprlData
			{
				Name = boltGrade.Name,
				TableId = boltGrade.DatabaseTableUniqueId,
				CountryCode = designCode,
				Type = MaterialType.BoltGrade
			};
			var matLibInitData = SyneLin.WsLibCssService.Mat.MaterialItemFactory.Create(matMprl, Guid.Empty).Define().InitData;
			var matData = new MaterialData { IdMprl = matMprl };
			matData.WriteData(matLibInitData);

			// The library data starts from a Clone of the library item's default init data. The
			// grade material reference is written into it before FromCM fills the rest from the
			// converted model assembly.
			var baData = new BoltAssemblyData { MprlId = mprlId, TypeId = boldAssemblyType, LibData = libData.GetDefine().InitData.Clone() };
			baData.LibData.WriteObject(4, matData.IdMprl);

			var cm = ConvertBoltAssembly(data, designCode);
			libData.FromCM(baData.LibData, cm, convTable);

			return new Tuple<BoltAssemblyData, MaterialData>(baData, matData);
		}

		/// <summary>
		/// When designCode is null, the code comes from the element's own country code. A code with
		/// no case in GetMaterialFactory or CreateMaterial yields a null factory and a null
		/// material, and both are passed to CreateBoltAssembly as they are.
		/// </summary>
		public static CI.StructModel.Libraries.Material.BoltAssembly ConvertBoltAssembly(this IMprlElement mprlBoltAssembly, CodeType? designCode = null)
		{
			var mprlBA = mprlBoltAssembly as IBoltAssembly;

			CodeType codeType = designCode ?? ((mprlBA as IMprlFastener).CountryCode.GetCodeType());
			var boltGrade = MprlSimpleService.GetMprlElement(mprlBA.BoltGradeTableID, mprlBA.BoltGradeID);

			var matFactory = GetMaterialFactory(codeType);
			var boltMaterial = CreateMaterial(codeType, boltGrade, matFactory);

			return MprlToolsForMaterial2.CreateBoltAssembly(mprlBoltAssembly, boltMaterial);
		}

		/// <summary>
		/// Concrete and steel Eurocode share the ECEN factory, and every other unlisted code
		/// returns null. Each factory is built with null for both constructor arguments.
		/// </summary>
		public static CI.StructModel.Libraries.Material.IMaterialFactory GetMaterialFactory(CodeType designCode)
		{
			CI.StructModel.Libraries.Material.IMaterialFactory matFactory = null;
			switch (designCode)
			{
				case CodeType.eConcrete_EC_EN:
				case CodeType.eSteel_EC_EN:
					matFactory = new CI.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN(null, null);
					break;
				case CodeType.eSteel_AISC_USA:
					matFactory = new CI.StructModel.Libraries.Material.American.MaterialFactoryAmerican(null, null);
					break;
				case CodeType.eSteel_CSA_Canada:
					matFactory = new CI.StructModel.Libraries.Material.Canadian.MaterialFactoryCAN(null, null);
					break;
				case CodeType.eSteel_AISC_Australia:
					matFactory = new CI.StructModel.Libraries.Material.AUS.MaterialFactoryAUS(null, null);
					break;
				case CodeType.eSteel_SP_Russia:
					matFactory = new CI.StructModel.Libraries.Material.RUS.MaterialFactoryRUS(null, null);
					break;
				case CodeType.eSteel_GB_China:
					matFactory = new CI.StructModel.Libraries.Material.CHN.MaterialFactoryCHN(null, null);
					break;
				case CodeType.eSteel_IS_India:
					matFactory = new CI.StructModel.Libraries.Material.IND.MaterialFactoryIND(null, null);
					break;
				case CodeType.eSteel_HK_HongKong:
					matFactory = new CI.StructModel.Libraries.Material.HKG.MaterialFactoryHKG(null, null);
					break;
			}
			return matFactory;
		}

		/// <summary>
		/// Unlisted codes return null without using the factory. A factory of the wrong type turns
		/// into null through the `as` cast.
		/// </summary>
		public static CI.StructModel.Libraries.Material.IMaterial CreateMaterial(CodeType designCode, IMprlElement mprlElement, CI.StructModel.Libraries.Material.IMaterialFactory matFactory)
		{
			switch (designCode)
			{
				case CodeType.eConcrete_EC_EN:
				case CodeType.eSteel_EC_EN:
					return MprlToolsForMaterial2.CreateMaterialECEN(mprlElement, matFactory as CI.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN);
				case CodeType.eSteel_AISC_USA:
					return MprlToolsForMaterial2.CreateAmericanMaterial(mprlElement, matFactory as CI.StructModel.Libraries.Material.American.MaterialFactoryAmerican);
				case CodeType.eSteel_CSA_Canada:
					return MprlToolsForMaterial2.CreateCanadianMaterial(mprlElement, matFactory as CI.StructModel.Libraries.Material.Canadian.MaterialFactoryCAN);
				case CodeType.eSteel_AISC_Australia:
					return MprlToolsForMaterial2.CreateAUSMaterial(mprlElement, matFactory as CI.StructModel.Libraries.Material.AUS.MaterialFactoryAUS);
				case CodeType.eSteel_SP_Russia:
					return MprlToolsForMaterial2.CreateMaterialRUS(mprlElement, matFactory as CI.StructModel.Libraries.Material.RUS.MaterialFactoryRUS);
				case CodeType.eSteel_GB_China:
					return MprlToolsForMaterial2.CreateMaterialCHN(mprlElement, matFactory as CI.StructModel.Libraries.Material.CHN.MaterialFactoryCHN);
				case CodeType.eSteel_IS_India:
					return MprlToolsForMaterial2.CreateMaterialIND(mprlElement, matFactory as CI.StructModel.Libraries.Material.IND.MaterialFactoryIND);
				case CodeType.eSteel_HK_HongKong:
					return MprlToolsForMaterial2.CreateMaterialHKG(mprlElement, matFactory as CI.StructModel.Libraries.Material.HKG.MaterialFactoryHKG);
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Scans the bolt assembly tables in the order the service returns them and stops at the
		/// first table of the given country code that has an element named baName. Tables whose
		/// element list is null are skipped, and the method returns null when no table matches.
		/// </summary>
		public static FastenerMprlData GetFastenerDataByName(CodeType countryCode, string baName)
		{
			var fastTablesRes = MprlSimpleService.GetFastenerTables("BoltAssembly");

			IMprlElementHeader elHeader = null;
			var tableId = Guid.Empty;
			foreach (var tableInfo in fastTablesRes.Tables)
			{
				if (tableInfo.CountryCode == countryCode)
				{
					var fasteners = MprlSimpleService.GetMprlElements(tableInfo.Id);
					if (fasteners != null)
					{
						var el = fasteners.FirstOrDefault(ob => ob.Name == baName);
						if (el != null)
						{
							elHeader = el;
							tableId = tableInfo.Id;
							break;
						}
					}
				}
			}

			if (elHeader == null)
			{
				return null;
			}

			return new FastenerMprlData
			{
				TableId = tableId,
				Name = elHeader.Name,
				Type = FastenerType.BoltAssembly,
				CountryCode = countryCode
			};
		}

		/// <summary>
		/// USA and Canada share one name. Every code not listed, including the Eurocode and China
		/// codes, gets the default branch's name.
		/// </summary>
		public static string GetDefaultBAName(CodeType designCode)
		{
			switch (designCode)
			{
				case CodeType.eSteel_AISC_USA:
					return "12 A325M";
				case CodeType.eSteel_CSA_Canada:
					return "12 A325M";
				case CodeType.eSteel_AISC_Australia:
					throw new NotImplementedException("TODO QRT");
				case CodeType.eSteel_SP_Russia:
					throw new NotImplementedException("TODO QRT");
				case CodeType.eSteel_IS_India:
					throw new NotImplementedException("TODO QRT");
				case CodeType.eSteel_HK_HongKong:
					throw new NotImplementedException("TODO QRT");
				default:
					return "M12 10.9";
			}
		}

		/// <summary>
		/// Both arguments must be non-null. A UserEdit mismatch already fails the final comparison,
		/// so a true result needs equal UserName as well. Example: both UserEdit false with the
		/// same name and type but different UserName gives false.
		/// </summary>
		public static bool IsEqualMaterialMprlData(MaterialMprlData a, MaterialMprlData b)
		{
			if (a.UserEdit == b.UserEdit && a.UserName != b.UserName)
			{
				return false;
			}

			return a.CountryCode == b.CountryCode && a.Name == b.Name && a.Type == b.Type && a.UserEdit == b.UserEdit;
		}
	}
}
