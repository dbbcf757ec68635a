/*
 * Flattens a material-library element into an MprlElementData: identity fields plus a growing list
 * of PropertyDescriptor entries, each holding a dotted key, a value and the text name of the
 * value's CLR type. CreateMprlElementData is the only public member; it tests which interface the
 * element implements and hands it to one private converter per material family and design code.
 * Each converter first fills identity fields through AddElementProperties, nearly all then append
 * the shared material properties through AddBasicMaterialData, and then add their own keys in a
 * fixed order. Prestressing converters also flatten nested relaxation tables into indexed keys,
 * each group preceded by its count. An element that matches no case is logged and yields null.
 */
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using CI.MPRL.MprlModel_v2.Material.AUS;
using CI.MPRL.MprlModel_v2.Material.Other;
using SyneLin.MprlModel.Material;
using SyneLin.MprlModel.Material.AS;
using SyneLin.MprlModel.Material.CHN;
using SyneLin.MprlModel.Material.CISC;
using SyneLin.MprlModel.Material.ECEN;
using SyneLin.MprlModel.Material.HKG;
using SyneLin.MprlModel.Material.IS;
using SyneLin.MprlModel.Material.RUS;
using SyneLin.MprlModel.SteelStrands;
using System;
using PrideZa.Diagnostics;
using SyneLin.MprlModel.Material.AISC;

namespace SyneLin.MprlModel.DataContract
{
	#region Source code integration - manual changes

	/// <summary>
	/// Stateless apart from the static logger, so the methods can be called from any thread without
	/// setup. Each call builds a fresh MprlElementData and returns it, and the source element is
	/// only read.
	/// </summary>
	public static class MprlDataContractFactory
	{
		/// <summary>
		/// Returns a new MprlElementData for a supported element, or null when no case matches.
		/// isFromUserTable is passed on to most converters and ends up in
		/// MprlElementData.IsFromUserTable. The welding converters do not take it, and they record
		/// false. Callers must handle the null result, because nothing is thrown for an unsupported
		/// type.
		/// </summary>
		public static MprlElementData CreateMprlElementData(IMprlElement source, bool isFromUserTable)
		{
			// Type patterns are tested top to bottom and the first match wins. If an element
			// implements more than one of these interfaces, the earliest case decides which
			// converter runs and so which keys are written. Reordering cases can therefore change
			// the output for such elements.
			switch (source)
			{
				// Structural steel cases, one per design code. Each converter casts source back to
				// the interface matched here, so the cast inside it cannot yield null on this
				// path.
				case IMprlMaterialSteelECEN _:
					return CreateMedMaterialSteelEN(source, isFromUserTable);
				case IMprlMaterialSteelSIA _:
					return CreateMedMaterialSteelSIA(source, isFromUserTable);
				case IMprlMaterialSteelASTM _:
					return CreateMedMaterialSteelASTM(source, isFromUserTable);
				case IMprlMaterialSteelCAN _:
					return CreateMedMaterialSteelCAN(source, isFromUserTable);
				case IMprlMaterialSteelRUS _:
					return CreateMedMaterialSteelRUS(source, isFromUserTable);
				case IMprlMaterialSteelAUS _:
					return CreateMedMaterialSteelAUS(source, isFromUserTable);
				case IMprlMaterialSteelCHN _:
					return CreateMedMaterialSteelCHN(source, isFromUserTable);
				case IMprlMaterialSteelIND _:
					return CreateMedMaterialSteelIND(source, isFromUserTable);
				case IMprlMaterialSteelHKG _:
					return CreateMedMaterialSteelHKG(source, isFromUserTable);
				// Concrete cases. Some codes use an IMprlMat… interface name and others
				// IMprlMaterial…, and each converter casts to exactly the interface named in its
				// case.
				case IMprlMatConcreteECEN _:
					return CreateMedMaterialConcreteECEN(source, isFromUserTable);
				case IMprlMaterialConcreteSIA _:
					return CreateMedMaterialConcreteSIA(source, isFromUserTable);
				case IMprlMatConcreteACI _:
					return CreateMedMaterialConcreteACI(source, isFromUserTable);
				case IMprlMaterialConcreteCAN _:
					return CreateMedMaterialConcreteCAN(source, isFromUserTable);
				case IMprlMaterialConcreteRUS _:
					return CreateMedMaterialConcreteRUS(source, isFromUserTable);
				case IMprlMaterialConcreteCHN _:
					return CreateMedMaterialConcreteCHN(source, isFromUserTable);
				case IMprlMatConcreteGFRP _:
					return CreateMedMaterialConcreteGFRP(source, isFromUserTable);
				case IMprlMaterialConcreteAUS _:
					return CreateMedMaterialConcreteAUS(source, isFromUserTable);
				case IMprlMaterialConcreteIND _:
					return CreateMedMaterialConcreteIND(source, isFromUserTable);
				case IMprlMaterialConcreteHKG _:
					return CreateMedMaterialConcreteHKG(source, isFromUserTable);
				// Reinforcement cases. GFRP reinforcement has its own converter, separate from
				// GFRP concrete matched above.
				case IMprlMaterialReinforcementECEN _:
					return CreateMedMaterialReinforcementECEN(source, isFromUserTable);
				case IMprlMaterialReinforcementSIA _:
					return CreateMedMaterialReinforcementSIA(source, isFromUserTable);
				case IMprlMaterialReinforcementGFRP _:
					return CreateMedMaterialReinforcementGFRP(source, isFromUserTable);
				case IMprlMaterialReinforcementACI _:
					return CreateMedMaterialReinforcementACI(source, isFromUserTable);
				case IMprlMaterialReinforcementAUS _:
					return CreateMedMaterialReinforcementAUS(source, isFromUserTable);
				// Prestressing steel cases. The ECEN, ACI and AUS converters also write relaxation
				// tables when the element has them.
				case IMprlSteelStrandsECEN _:
					return CreateMedMaterialPrestressECEN(source, isFromUserTable);
				case IMprlSteelStrandsSIA _:
					return CreateMedMaterialPrestressSIA(source, isFromUserTable);
				case IMprlSteelStrandsACI _:
					return CreateMedMaterialPrestressACI(source, isFromUserTable);
				case IMprlPrestressingAUS _:
					return CreateMedMaterialPrestressingAUS(source, isFromUserTable);
                // The HKG bolt grade is tested before the general bolt grade. An element
                // implementing both is then converted with the extra HKG keys Ps, Pbb and Pt
                // rather than the three general keys alone.
                case IMprlMaterialBoltGradeHKG _:
					return CreateMedMaterialBoltGradeHKG(source, isFromUserTable);
                case IMprlMaterialBoltGrade _:
					return CreateMedMaterialBoltGrade(source, isFromUserTable);
                // Bolt assemblies are matched by IBoltAssembly2, but their converter also reads
                // the element through IBoltAssembly and IMprlFastener. An element reaching this
                // case must implement all three interfaces.
                case IBoltAssembly2 _:
                    return CreateMedBoltAssembly(source, isFromUserTable);
				// Welding converters take only the source, so the isFromUserTable argument is
				// dropped here and the result always records false.
				case IMprlWeldingMaterialECEN _:
					return ConvertWeldMatECEN(source);
				case IMprlWeldingMaterialAISC _:
					return ConvertWeldMatAISC(source);
				case IMprlWeldingMaterialCISC _:
					return ConvertWeldMatCISC(source);
				case IMprlWeldingMaterialAS _:
					return ConvertWeldMatAUS(source);
				case IMprlWeldingMaterialRUS _:
					return ConvertWeldMatRUS(source);
				case IMprlWeldingMaterialCHN _:
					return ConvertWeldMatCHN(source);
				case IMprlWeldingMaterialHKG _:
					return ConvertWeldMatHKG(source);
				case IMprlWeldingMaterialIS _:
					return ConvertWeldMatIS(source);
				// Headed stud grades are the last case. Any element that reaches past this point
				// falls through to the warning below.
				case IMprlMaterialHeadedStudGrade _:
					return CreateMedMaterialHeadedStud(source, isFromUserTable);
			}

			// Reached when no case matched. If source is null, no type pattern matches it, so a
			// null source also ends here, and reading source.Name then throws
			// NullReferenceException before the warning is written.
			_ideaLogger.LogWarning($"CreateMprlElementData is returning null, because element with name '{source.Name}' does not implement conversion.");
			return null;

		}

		/// <summary>
		/// Builds welding-material data for the ECEN code. After identity and basic material keys
		/// it writes Fu and the three beta-factor keys. All are written whether or not UseBetaWMod
		/// is set, so a reader chooses between BetaW and BetaWMod by the flag.
		/// </summary>
		private static MprlElementData ConvertWeldMatECEN(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var ecenMat = source as IMprlWeldingMaterialECEN;
			// AddBasicMaterialData has already added an IMprlMaterial.MaterialType entry taken
			// from the element. This line appends a second entry under the same key, with the
			// value "Welding" (the enum member name). Data therefore holds two entries with that
			// key, and the result depends on how a consumer picks among duplicates.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			// The type text is typeof(double).ToString(), which is "System.Double". The same
			// pattern gives "System.Boolean", "System.String", "System.Int32" and "System.Guid"
			// elsewhere in this file.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = ecenMat.Fu,
				Type = typeof(double).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialECEN.UseBetaWMod",
				Value = ecenMat.UseBetaWMod,
				Type = typeof(bool).ToString()
			});

			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialECEN.BetaW",
				Value = ecenMat.BetaW,
				Type = typeof(double).ToString()
			});

			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialECEN.BetaWMod",
				Value = ecenMat.BetaWMod,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// AISC welding material: identity, basic material keys, the duplicate MaterialType
		/// "Welding" entry, and Fu under the shared IMprlWeldingMaterial.Fu key. It has no
		/// code-specific keys.
		/// </summary>
		private static MprlElementData ConvertWeldMatAISC(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var iwat = source as IMprlWeldingMaterialAISC;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = iwat.Fu,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// CISC welding material, built the same way as AISC, with Fu as the only welding-specific
		/// value.
		/// </summary>
		private static MprlElementData ConvertWeldMatCISC(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var iwat = source as IMprlWeldingMaterialCISC;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = iwat.Fu,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// Matched by the IMprlWeldingMaterialAS case in the dispatcher. The output has the same
		/// shape as the AISC and CISC converters.
		/// </summary>
		private static MprlElementData ConvertWeldMatAUS(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var iwat = source as IMprlWeldingMaterialAS;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = iwat.Fu,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// RUS welding material. Besides Fu it writes the FlatPosition flag and the WeldingType
		/// value under IMprlWeldingMaterialRUS keys.
		/// </summary>
		private static MprlElementData ConvertWeldMatRUS(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var ecenMat = source as IMprlWeldingMaterialRUS;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = ecenMat.Fu,
				Type = typeof(double).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialRUS.FlatPosition",
				Value = ecenMat.FlatPosition,
				Type = typeof(bool).ToString()
			});

			// WeldingType is stored as whatever the property returns, while the type text states
			// string. A reader parsing by the Type text expects a string here.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialRUS.WeldingType",
				Value = ecenMat.WeldingType,
				Type = typeof(string).ToString()
			});
			return mm;
		}

		/// <summary>
		/// CHN welding material. Unlike the other welding converters, it writes no
		/// IMprlWeldingMaterial.Fu key, and the strength value appears only under a CHN-specific
		/// key.
		/// </summary>
		private static MprlElementData ConvertWeldMatCHN(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var ecenMat = source as IMprlWeldingMaterialCHN;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			// The key is IMprlWeldingMaterialCHN.Ffw, but the value is read from the Fu property.
			// A consumer looking for this strength must use the Ffw key for CHN entries.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialCHN.Ffw",
				Value = ecenMat.Fu,
				Type = typeof(double).ToString()
			});
			// Loading is stored as returned and typed as string.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialCHN.Loading",
				Value = ecenMat.Loading,
				Type = typeof(string).ToString()
			});
			return mm;
		}

		/// <summary>
		/// HKG welding material: Fu under the shared key plus the EcenElectrode flag.
		/// </summary>
		private static MprlElementData ConvertWeldMatHKG(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var ecenMat = source as IMprlWeldingMaterialHKG;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = ecenMat.Fu,
				Type = typeof(double).ToString()
			});
			// A boolean flag, written regardless of its value, so the key is present for every HKG
			// welding element converted here.
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterialHKG.EcenElectrode",
				Value = ecenMat.EcenElectrode,
				Type = typeof(bool).ToString()
			});
			return mm;
		}


		/// <summary>
		/// IS welding material, with Fu as its only welding-specific key, like AISC.
		/// </summary>
		private static MprlElementData ConvertWeldMatIS(IMprlElement source)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, false);
			AddBasicMaterialData(mm, source);
			var ecenMat = source as IMprlWeldingMaterialIS;
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterial.MaterialType",
				Value = MaterialType.Welding.ToString(),
				Type = typeof(string).ToString()
			});
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlWeldingMaterial.Fu",
				Value = ecenMat.Fu,
				Type = typeof(double).ToString()
			});
			return mm;
		}


		/// <summary>
		/// ECEN structural steel. It writes ultimate and yield strengths in both the plain and the
		/// 40-suffixed variants, then MaterialStrengthList. Keys carry the IMprlMaterialSteelECEN
		/// prefix, so they do not clash with the shared IMprlMaterial keys added just before.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelEN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelECEN = source as IMprlMaterialSteelECEN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelECEN.fu", Value = steelECEN.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelECEN.fu40", Value = steelECEN.fu40, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelECEN.fy", Value = steelECEN.fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelECEN.fy40", Value = steelECEN.fy40, Type = typeof(double).ToString() });
			// MaterialStrengthList is written unconditionally here, even when empty or null. Only
			// the HKG steel converter skips it when blank.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelECEN.MaterialStrengthList", Value = steelECEN.MaterialStrengthList, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// SIA steel mirrors ECEN steel without MaterialStrengthList: fu, fu40, fy and fy40 under
		/// the IMprlMaterialSteelSIA prefix.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelSIA(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelSIA = source as IMprlMaterialSteelSIA;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelSIA.fu", Value = steelSIA.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelSIA.fu40", Value = steelSIA.fu40, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelSIA.fy", Value = steelSIA.fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelSIA.fy40", Value = steelSIA.fy40, Type = typeof(double).ToString() });
			return mm;
		}


		/// <summary>
		/// ASTM steel carries only fu and fy beyond the basic material keys.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelASTM(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelASTM = source as IMprlMaterialSteelASTM;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelASTM.fu", Value = steelASTM.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelASTM.fy", Value = steelASTM.fy, Type = typeof(double).ToString() });
			return mm;
		}
		/// <summary>
		/// CAN steel, the same two strengths as ASTM under its own prefix.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelCAN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelCAN = source as IMprlMaterialSteelCAN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCAN.fu", Value = steelCAN.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCAN.fy", Value = steelCAN.fy, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// RUS steel uses its own strength names Run and Ryn, together with a partial factor and
		/// two overstrength factors. MaterialStrengthList is written unconditionally.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelRUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelRUS = source as IMprlMaterialSteelRUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelRUS.Run", Value = steelRUS.Run, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelRUS.Ryn", Value = steelRUS.Ryn, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelRUS.GammaM", Value = steelRUS.GammaM, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelRUS.GammaOVfu", Value = steelRUS.GammaOVfu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelRUS.GammaOVfy", Value = steelRUS.GammaOVfy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterialSteelRUS.MaterialStrengthList",
				Value = steelRUS.MaterialStrengthList,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// AUS steel: fu, fy, two PhiOM factors and MaterialStrengthList. The local variable is
		/// named steelSIA, but it is cast to IMprlMaterialSteelAUS and every key uses the AUS
		/// prefix.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelAUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelSIA = source as IMprlMaterialSteelAUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelAUS.fu", Value = steelSIA.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelAUS.fy", Value = steelSIA.fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelAUS.PhiOMFu", Value = steelSIA.PhiOMFu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelAUS.PhiOMFy", Value = steelSIA.PhiOMFy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterialSteelAUS.MaterialStrengthList",
				Value = steelSIA.MaterialStrengthList,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// CHN steel writes f in addition to fu and fy, then the two PhiOM factors and
		/// MaterialStrengthList. Key order follows the lines below.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelCHN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelSIA = source as IMprlMaterialSteelCHN;
           
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCHN.f", Value = steelSIA.f, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCHN.fu", Value = steelSIA.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCHN.fy", Value = steelSIA.fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCHN.PhiOMFu", Value = steelSIA.PhiOMFu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelCHN.PhiOMFy", Value = steelSIA.PhiOMFy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterialSteelCHN.MaterialStrengthList",
				Value = steelSIA.MaterialStrengthList,
				Type = typeof(double).ToString()
			});
			return mm;
		}
		/// <summary>
		/// IND steel: fu, fy, two GammaOV factors and MaterialStrengthList, written
		/// unconditionally.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelIND(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelSIA = source as IMprlMaterialSteelIND;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelIND.fu", Value = steelSIA.fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelIND.fy", Value = steelSIA.fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelIND.GammaOVfu", Value = steelSIA.GammaOVfu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelIND.GammaOVfy", Value = steelSIA.GammaOVfy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor()
			{
				Name = "IMprlMaterialSteelIND.MaterialStrengthList",
				Value = steelSIA.MaterialStrengthList,
				Type = typeof(double).ToString()
			});
			return mm;
		}

		/// <summary>
		/// HKG steel uses Us and Ys as its strength names, then the two GammaOV factors.
		/// </summary>
		private static MprlElementData CreateMedMaterialSteelHKG(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var steelHKG = source as IMprlMaterialSteelHKG;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelHKG.Us", Value = steelHKG.Us, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelHKG.Ys", Value = steelHKG.Ys, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelHKG.GammaOVfu", Value = steelHKG.GammaOVfu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialSteelHKG.GammaOVfy", Value = steelHKG.GammaOVfy, Type = typeof(double).ToString() });
			// MaterialStrengthList is a string, and the entry is added only when it has visible
			// characters. For example, null, "" and "  " all omit the key, so readers of HKG data
			// must treat the key as optional.
			if (!string.IsNullOrWhiteSpace(steelHKG.MaterialStrengthList))
			{
				mm.Data.Add(new PropertyDescriptor()
				{
					Name = "IMprlMaterialSteelHKG.MaterialStrengthList",
					Value = steelHKG.MaterialStrengthList,
					Type = typeof(double).ToString()
				});
			}
			return mm;
		}

		/// <summary>
		/// ECEN concrete writes the largest set of concrete keys: strengths, modulus, the strain
		/// limits Epsc1 to Epscu3, tensile fractiles, the NFactor, stone diameter, then enum
		/// settings and flags.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteECEN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMatConcreteECEN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Fck", Value = matConcrete.Fck, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Ecm", Value = matConcrete.Ecm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epsc1", Value = matConcrete.Epsc1, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epsc2", Value = matConcrete.Epsc2, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epsc3", Value = matConcrete.Epsc3, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epscu1", Value = matConcrete.Epscu1, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epscu2", Value = matConcrete.Epscu2, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Epscu3", Value = matConcrete.Epscu3, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Fctm", Value = matConcrete.Fctm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Fctk_0_05", Value = matConcrete.Fctk_0_05, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Fctk_0_95", Value = matConcrete.Fctk_0_95, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.NFactor", Value = matConcrete.NFactor, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.Fcm", Value = matConcrete.Fcm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.StoneDiameter", Value = matConcrete.StoneDiameter, Type = typeof(double).ToString() });
			// Enum values are written with ToString, giving the member name. An undefined numeric
			// value would instead give its number as text.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.CementClass", Value = matConcrete.CementClass.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.AggregateType", Value = matConcrete.AggregateType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.PlainConcreteDiagram", Value = matConcrete.PlainConcreteDiagram, Type = typeof(bool).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.SilicaFume", Value = matConcrete.SilicaFume, Type = typeof(bool).ToString() });
			// The flag is copied as a value. Nothing here recalculates dependent values; only the
			// setting itself is carried into the data.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteECEN.CalculateDependentValues", Value = matConcrete.CalculateDependentValues, Type = typeof(bool).ToString() });
			return mm;
		}

		/// <summary>
		/// SIA concrete follows the ECEN layout but with design strains Epsc1d and Epsc2d, Nfc and
		/// Tck. It has no SilicaFume key.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteSIA(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteSIA;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Fck", Value = matConcrete.Fck, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Ecm", Value = matConcrete.Ecm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Epsc1d", Value = matConcrete.Epsc1d, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Epsc2d", Value = matConcrete.Epsc2d, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Fctm", Value = matConcrete.Fctm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Fctk_0_05", Value = matConcrete.Fctk_0_05, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Fctk_0_95", Value = matConcrete.Fctk_0_95, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Nfc", Value = matConcrete.Nfc, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Fcm", Value = matConcrete.Fcm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.Tck", Value = matConcrete.Tck, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.StoneDiameter", Value = matConcrete.StoneDiameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.CementClass", Value = matConcrete.CementClass.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.AggregateType", Value = matConcrete.AggregateType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.PlainConcreteDiagram", Value = matConcrete.PlainConcreteDiagram, Type = typeof(bool).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteSIA.CalculateDependentValues", Value = matConcrete.CalculateDependentValues, Type = typeof(bool).ToString() });
			return mm;
		}

		/// <summary>
		/// ACI concrete has only Fc and Eps_0 beyond the basic material keys.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteACI(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMatConcreteACI;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteACI.Fc", Value = matConcrete.Fc, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteACI.Eps_0", Value = matConcrete.Eps_0, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// CAN concrete contributes only Fc.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteCAN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteCAN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteCAN.Fc", Value = matConcrete.Fc, Type = typeof(double).ToString() });
			return mm;
		}
		/// <summary>
		/// RUS concrete contributes only Fck.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteRUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteRUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteRUS.Fck", Value = matConcrete.Fck, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// AUS concrete writes Fc, Fcm and the strain EpsilonCp.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteAUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteAUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteAUS.Fc", Value = matConcrete.Fc, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteAUS.Fcm", Value = matConcrete.Fcm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteAUS.EpsilonCp", Value = matConcrete.EpsilonCp, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// CHN concrete writes compressive Fc and tensile Ft.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteCHN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteCHN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteCHN.Fc", Value = matConcrete.Fc, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteCHN.Ft", Value = matConcrete.Ft, Type = typeof(double).ToString() });
			return mm;
		}
		/// <summary>
		/// IND concrete writes Fck, Ecm and the two strains Epsc2 and Epscu2.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteIND(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteIND;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteIND.Fck", Value = matConcrete.Fck, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteIND.Ecm", Value = matConcrete.Ecm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteIND.Epsc2", Value = matConcrete.Epsc2, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteIND.Epscu2", Value = matConcrete.Epscu2, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// HKG concrete writes cube strength Fcu and Epscu2.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteHKG(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialConcreteHKG;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteHKG.Fcu", Value = matConcrete.Fcu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialConcreteHKG.Epscu2", Value = matConcrete.Epscu2, Type = typeof(double).ToString() });
			return mm;
		}
		/// <summary>
		/// GFRP concrete repeats the ECEN concrete key set under the IMprlMatConcreteGFRP prefix,
		/// in the same order.
		/// </summary>
		private static MprlElementData CreateMedMaterialConcreteGFRP(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMatConcreteGFRP;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Fck", Value = matConcrete.Fck, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Ecm", Value = matConcrete.Ecm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epsc1", Value = matConcrete.Epsc1, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epsc2", Value = matConcrete.Epsc2, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epsc3", Value = matConcrete.Epsc3, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epscu1", Value = matConcrete.Epscu1, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epscu2", Value = matConcrete.Epscu2, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Epscu3", Value = matConcrete.Epscu3, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Fctm", Value = matConcrete.Fctm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Fctk_0_05", Value = matConcrete.Fctk_0_05, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Fctk_0_95", Value = matConcrete.Fctk_0_95, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.NFactor", Value = matConcrete.NFactor, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.Fcm", Value = matConcrete.Fcm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.StoneDiameter", Value = matConcrete.StoneDiameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.CementClass", Value = matConcrete.CementClass.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.AggregateType", Value = matConcrete.AggregateType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			// Here the flag is converted to its text form ("True" or "False") before storing,
			// while SilicaFume and CalculateDependentValues below are stored as bool values. The
			// Type text is the same boolean name for all three.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.PlainConcreteDiagram", Value = matConcrete.PlainConcreteDiagram.ToString(), Type = typeof(bool).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.SilicaFume", Value = matConcrete.SilicaFume, Type = typeof(bool).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMatConcreteGFRP.CalculateDependentValues", Value = matConcrete.CalculateDependentValues, Type = typeof(bool).ToString() });
			return mm;
		}
		/// <summary>
		/// ECEN reinforcement writes Fyk, the Ftk/Fyk coefficient, Epsuk and Ftk as numbers, then
		/// class, type, fabrication, diagram and bar surface as enum names.
		/// </summary>
		private static MprlElementData CreateMedMaterialReinforcementECEN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialReinforcementECEN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Fyk", Value = matConcrete.Fyk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.CoeffFtkByFyk", Value = matConcrete.CoeffFtkByFyk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Epsuk", Value = matConcrete.Epsuk, Type = typeof(double).ToString() });
			// Ftk is written as its own entry next to CoeffFtkByFyk. Both are copied from the
			// element, and neither is derived from the other here.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Ftk", Value = matConcrete.Ftk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Class", Value = matConcrete.Class.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Type", Value = matConcrete.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.Fabrication", Value = matConcrete.Fabrication.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementECEN.BarSurface", Value = matConcrete.BarSurface.ToString(), Type = typeof(string).ToString() });
			return mm;
		}

		/// <summary>
		/// SIA reinforcement follows the ECEN layout with Fsk instead of Fyk and an extra Epsud
		/// strain.
		/// </summary>
		private static MprlElementData CreateMedMaterialReinforcementSIA(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialReinforcementSIA;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Fsk", Value = matConcrete.Fsk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.CoeffFtkByFsk", Value = matConcrete.CoeffFtkByFsk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Epsuk", Value = matConcrete.Epsuk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Epsud", Value = matConcrete.Epsud, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Ftk", Value = matConcrete.Ftk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Class", Value = matConcrete.Class.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Type", Value = matConcrete.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.Fabrication", Value = matConcrete.Fabrication.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementSIA.BarSurface", Value = matConcrete.BarSurface.ToString(), Type = typeof(string).ToString() });
			return mm;
		}

		/// <summary>
		/// GFRP reinforcement writes Ffk0, Ffk and the ULS strain EpsufULS only.
		/// </summary>
		private static MprlElementData CreateMedMaterialReinforcementGFRP(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialReinforcementGFRP;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementGFRP.Ffk0", Value = matConcrete.Ffk0, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementGFRP.Ffk", Value = matConcrete.Ffk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementGFRP.EpsufULS", Value = matConcrete.EpsufULS, Type = typeof(double).ToString() });
			return mm;
		}


		/// <summary>
		/// ACI reinforcement writes Fy, Fu and the strain Epssu.
		/// </summary>
		private static MprlElementData CreateMedMaterialReinforcementACI(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialReinforcementACI;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementACI.Fy", Value = matConcrete.Fy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementACI.Fu", Value = matConcrete.Fu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementACI.Epssu", Value = matConcrete.Epssu, Type = typeof(double).ToString() });
			return mm;
		}
		/// <summary>
		/// AUS reinforcement writes Fsy, Fsu, EpsilonSu and the ductility class as its enum name.
		/// </summary>
		private static MprlElementData CreateMedMaterialReinforcementAUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlMaterialReinforcementAUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementAUS.Fsy", Value = matConcrete.Fsy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementAUS.Fsu", Value = matConcrete.Fsu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementAUS.EpsilonSu", Value = matConcrete.EpsilonSu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialReinforcementAUS.DuctilityClass", Value = matConcrete.DuctilityClass.ToString(), Type = typeof(string).ToString() });
			return mm;
		}

		/// <summary>
		/// ECEN prestressing steel writes geometry, strengths, strains and enum settings, then two
		/// optional blocks. The relaxation table block is written only when RelaxationTable is set,
		/// and the user relaxation block only when RelaxationUser is set. Either, both or neither
		/// may appear.
		/// </summary>
		private static MprlElementData CreateMedMaterialPrestressECEN(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var prestress = source as IMprlSteelStrandsECEN;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Diameter", Value = prestress.Diameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Area", Value = prestress.Area, Type = typeof(double).ToString() });
			// CalculateDependentValues is written with the type text System.Double. A reader that
			// parses by the Type text must handle this key accordingly.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.CalculateDependentValues", Value = prestress.CalculateDependentValues, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Fm", Value = prestress.Fm, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Fp01", Value = prestress.Fp01, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Agt", Value = prestress.Agt, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Fr", Value = prestress.Fr, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Fpk", Value = prestress.Fpk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Fp01k", Value = prestress.Fp01k, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Epsuk", Value = prestress.Epsuk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Type", Value = prestress.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.SurfaceCharacteristic", Value = prestress.SurfaceCharacteristic.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.RelaxationClass", Value = prestress.RelaxationClass.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.Production", Value = prestress.Production.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.DiagramType", Value = prestress.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.RelaxationTableType", Value = prestress.RelaxationTableType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.NumberOfWires", Value = prestress.NumberOfWires, Type = typeof(int).ToString() });
			// When RelaxationTable is null, none of the UserTableRelax keys are written, including
			// the counts, so readers must not expect RatioCount to exist.
			if (prestress.RelaxationTable != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.UserTableRelax.OneDeltaTable", Value = prestress.RelaxationTable.UseCommonDeltatTable, Type = typeof(bool).ToString() });
				// The count is written before the rows so a reader can loop over indices 0 to
				// count−1 and build each key. An empty RatioTable gives RatioCount 0 and no row
				// keys.
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.UserTableRelax.RatioCount", Value = prestress.RelaxationTable.RatioTable.Count, Type = typeof(int).ToString() });
				// Each ratio row i becomes keys built with the index text. Example: two rows, the
				// first with three deltas, gives RatioCount=2, then 0.Ratio, 0.Final,
				// 0.DeltaCount=3, 0.Delta.0.T, 0.Delta.0.Ratio up to 0.Delta.2.Ratio, then the 1.*
				// keys.
				for (int i = 0; i < prestress.RelaxationTable.RatioTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioRelaxationTable ratio = prestress.RelaxationTable.RatioTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.{iStr}.Ratio", Value = ratio.Ratio, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.{iStr}.Final", Value = ratio.FinalRelaxation, Type = typeof(double).ToString() });
					// Each row's own delta count precedes its delta entries, so rows can have
					// different lengths. A row with an empty DeltaTable writes DeltaCount 0 and no
					// Delta keys.
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.{iStr}.DeltaCount", Value = ratio.DeltaTable.Count, Type = typeof(int).ToString() });
					for (int j = 0; j < ratio.DeltaTable.Count; j++)
					{
						var jStr = j.ToString();
						IMprlRatioDeltaTable delta = ratio.DeltaTable[j];
						// Each delta point is written as two keys, T for the time step and Ratio
						// for the relative relaxation.
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.{iStr}.Delta.{jStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.{iStr}.Delta.{jStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
					}
				}
				// The common delta table follows the rows under DeltaTable.{i}. The key for its
				// count, UserTableRelax.DeltaCount, has no row index, which distinguishes it from
				// the per-row {i}.DeltaCount keys. It is written whatever the OneDeltaTable flag
				// says.
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsECEN.UserTableRelax.DeltaCount", Value = prestress.RelaxationTable.CommonDeltaTable.Count, Type = typeof(int).ToString() });
				for (int i = 0; i < prestress.RelaxationTable.CommonDeltaTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioDeltaTable delta = prestress.RelaxationTable.CommonDeltaTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.DeltaTable.{iStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserTableRelax.DeltaTable.{iStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
				}
			}
			// Independent of the table block. When set, it adds the user relaxation class as an
			// enum name and the Ro1000 value.
			if (prestress.RelaxationUser != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserRelaxation.Class", Value = prestress.RelaxationUser.RelaxationClass.ToString(), Type = typeof(string).ToString() });
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsECEN.UserRelaxation.Ro1000", Value = prestress.RelaxationUser.Ro1000, Type = typeof(double).ToString() });
			}
			return mm;
		}

		/// <summary>
		/// SIA prestressing steel writes scalar and enum keys only. Unlike ECEN, ACI and AUS, it
		/// writes no relaxation table or user relaxation keys.
		/// </summary>
		private static MprlElementData CreateMedMaterialPrestressSIA(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var prestress = source as IMprlSteelStrandsSIA;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Diameter", Value = prestress.Diameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Area", Value = prestress.Area, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.NumberOfWires", Value = prestress.NumberOfWires, Type = typeof(int).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Type", Value = prestress.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Fpk", Value = prestress.Fpk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Fp01k", Value = prestress.Fp01k, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.Epsuk", Value = prestress.Epsuk, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.SurfaceCharacteristic", Value = prestress.SurfaceCharacteristic.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.RelaxationTableType", Value = prestress.RelaxationTableType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsSIA.DiagramType", Value = prestress.DiagramType.ToString(), Type = typeof(string).ToString() });
			return mm;
		}

		/// <summary>
		/// ACI prestressing steel uses the same flattening scheme as ECEN, with ACI strength names
		/// Fpy, Fpu and Epspu and the IMprlSteelStrandsACI prefix on every key.
		/// </summary>
		private static MprlElementData CreateMedMaterialPrestressACI(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlSteelStrandsACI;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Diameter", Value = matConcrete.Diameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Area", Value = matConcrete.Area, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Fpy", Value = matConcrete.Fpy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Fpu", Value = matConcrete.Fpu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Epspu", Value = matConcrete.Epspu, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Type", Value = matConcrete.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.SurfaceCharacteristic", Value = matConcrete.SurfaceCharacteristic.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.Production", Value = matConcrete.Production.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.DiagramType", Value = matConcrete.DiagramType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.RelaxationTableType", Value = matConcrete.RelaxationTableType.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.NumberOfWires", Value = matConcrete.NumberOfWires, Type = typeof(int).ToString() });
			// Same layout as the ECEN relaxation block: counts first, then indexed rows with
			// nested deltas, then the common delta table.
			if (matConcrete.RelaxationTable != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.UserTableRelax.OneDeltaTable", Value = matConcrete.RelaxationTable.UseCommonDeltatTable, Type = typeof(bool).ToString() });
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.UserTableRelax.RatioCount", Value = matConcrete.RelaxationTable.RatioTable.Count, Type = typeof(int).ToString() });
				for (int i = 0; i < matConcrete.RelaxationTable.RatioTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioRelaxationTable ratio = matConcrete.RelaxationTable.RatioTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.{iStr}.Ratio", Value = ratio.Ratio, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.{iStr}.Final", Value = ratio.FinalRelaxation, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.{iStr}.DeltaCount", Value = ratio.DeltaTable.Count, Type = typeof(int).ToString() });
					for (int j = 0; j < ratio.DeltaTable.Count; j++)
					{
						var jStr = j.ToString();
						IMprlRatioDeltaTable delta = ratio.DeltaTable[j];
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.{iStr}.Delta.{jStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.{iStr}.Delta.{jStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
					}
				}
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlSteelStrandsACI.UserTableRelax.DeltaCount", Value = matConcrete.RelaxationTable.CommonDeltaTable.Count, Type = typeof(int).ToString() });
				for (int i = 0; i < matConcrete.RelaxationTable.CommonDeltaTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioDeltaTable delta = matConcrete.RelaxationTable.CommonDeltaTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.DeltaTable.{iStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserTableRelax.DeltaTable.{iStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
				}
			}

			// Writes the user relaxation class and Ro1000 only when RelaxationUser is set.
			if (matConcrete.RelaxationUser != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserRelaxation.Class", Value = matConcrete.RelaxationUser.RelaxationClass.ToString(), Type = typeof(string).ToString() });
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlSteelStrandsACI.UserRelaxation.Ro1000", Value = matConcrete.RelaxationUser.Ro1000, Type = typeof(double).ToString() });
			}
			return mm;
		}

		/// <summary>
		/// AUS prestressing steel writes Fpy, Fpb and EpsilonPb, enum settings, and a scalar
		/// Rho1000, then the optional relaxation blocks in the same layout as ECEN under the
		/// IMprlPrestressingAUS prefix.
		/// </summary>
		private static MprlElementData CreateMedMaterialPrestressingAUS(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var matConcrete = source as IMprlPrestressingAUS;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Diameter", Value = matConcrete.Diameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Area", Value = matConcrete.Area, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Fpy", Value = matConcrete.Fpy, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Fpb", Value = matConcrete.Fpb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.EpsilonPb", Value = matConcrete.EpsilonPb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Type", Value = matConcrete.Type.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Production", Value = matConcrete.Production.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.RelaxationClass", Value = matConcrete.RelaxationClass.ToString(), Type = typeof(string).ToString() });
			// This Rho1000 is the element's own value and is written unconditionally. The user
			// relaxation block below writes a separate UserRelaxation.Rho1000 from RelaxationUser.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.Rho1000", Value = matConcrete.Rho1000, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.RelaxationTableType", Value = matConcrete.RelaxationTableType.ToString(), Type = typeof(string).ToString() });
			if (matConcrete.RelaxationTable != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.UserTableRelax.OneDeltaTable", Value = matConcrete.RelaxationTable.UseCommonDeltatTable, Type = typeof(bool).ToString() });
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.UserTableRelax.RatioCount", Value = matConcrete.RelaxationTable.RatioTable.Count, Type = typeof(int).ToString() });
				for (int i = 0; i < matConcrete.RelaxationTable.RatioTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioRelaxationTable ratio = matConcrete.RelaxationTable.RatioTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.{iStr}.Ratio", Value = ratio.Ratio, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.{iStr}.Final", Value = ratio.FinalRelaxation, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.{iStr}.DeltaCount", Value = ratio.DeltaTable.Count, Type = typeof(int).ToString() });
					for (int j = 0; j < ratio.DeltaTable.Count; j++)
					{
						var jStr = j.ToString();
						IMprlRatioDeltaTable delta = ratio.DeltaTable[j];
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.{iStr}.Delta.{jStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
						mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.{iStr}.Delta.{jStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
					}
				}
				mm.Data.Add(new PropertyDescriptor() { Name = "IMprlPrestressingAUS.UserTableRelax.DeltaCount", Value = matConcrete.RelaxationTable.CommonDeltaTable.Count, Type = typeof(int).ToString() });
				for (int i = 0; i < matConcrete.RelaxationTable.CommonDeltaTable.Count; i++)
				{
					var iStr = i.ToString();
					IMprlRatioDeltaTable delta = matConcrete.RelaxationTable.CommonDeltaTable[i];
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.DeltaTable.{iStr}.T", Value = delta.DeltaT, Type = typeof(double).ToString() });
					mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserTableRelax.DeltaTable.{iStr}.Ratio", Value = delta.RelativeRelaxation, Type = typeof(double).ToString() });
				}
			}
			// For AUS the user value key is named Rho1000, whereas ECEN and ACI use Ro1000, so
			// readers must match the prefix and the spelling together.
			if (matConcrete.RelaxationUser != null)
			{
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserRelaxation.Class", Value = matConcrete.RelaxationUser.RelaxationClass.ToString(), Type = typeof(string).ToString() });
				mm.Data.Add(new PropertyDescriptor() { Name = $"IMprlPrestressingAUS.UserRelaxation.Rho1000", Value = matConcrete.RelaxationUser.Rho1000, Type = typeof(double).ToString() });
			}
			return mm;
		}

		/// <summary>
		/// Bolt grade: identity, basic material keys, then a second MaterialType entry with "Bolt",
		/// followed by Fub, Fyb and Elongation.
		/// </summary>
		private static MprlElementData CreateMedMaterialBoltGrade(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var bolt = source as IMprlMaterialBoltGrade;
			// As with welding, this appends a duplicate IMprlMaterial.MaterialType key after the
			// one from AddBasicMaterialData, with the value fixed to "Bolt".
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.MaterialType", Value = MaterialType.Bolt.ToString(), Type = typeof(string).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Fub", Value = bolt.Fub, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Fyb", Value = bolt.Fyb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Elongation", Value = bolt.Elongation, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// HKG bolt grade writes the same three general keys as CreateMedMaterialBoltGrade, then
		/// adds Ps, Pbb and Pt under the HKG prefix.
		/// </summary>
		private static MprlElementData CreateMedMaterialBoltGradeHKG(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var bolt = source as IMprlMaterialBoltGradeHKG;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.MaterialType", Value = MaterialType.Bolt.ToString(), Type = typeof(string).ToString() });
			// These keys use the general IMprlMaterialBoltGrade prefix, so a reader expecting
			// general bolt-grade keys finds them in HKG data too.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Fub", Value = bolt.Fub, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Fyb", Value = bolt.Fyb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGrade.Elongation", Value = bolt.Elongation, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGradeHKG.Ps", Value = bolt.Ps, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGradeHKG.Pbb", Value = bolt.Pbb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialBoltGradeHKG.Pt", Value = bolt.Pt, Type = typeof(double).ToString() });
			return mm;
		}

		/// <summary>
		/// Bolt assembly data skips AddBasicMaterialData, so it has no E, G, Poisson or other
		/// material keys. Country code comes from the fastener interface instead, and the bolt
		/// grade is referenced by two Guids rather than embedded.
		/// </summary>
		private static MprlElementData CreateMedBoltAssembly(IMprlElement source, bool isFromUserTable)
		{
			// Two views of the same element. IBoltAssembly2 supplies dimensions, and IBoltAssembly
			// supplies the grade references and washer flags. If the element lacks IBoltAssembly,
			// boltAss is null and the line below throws.
			var boltAss2 = source as IBoltAssembly2;
			var boltAss = source as IBoltAssembly;

			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			// The key reuses the IMprlMaterial.CountryCode name even though the value comes
			// through IMprlFastener. This keeps the key identical to the one material converters
			// write.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.CountryCode", Value = (boltAss as IMprlFastener).CountryCode.ToString(), Type = typeof(string).ToString() });
            // The grade is stored as its element id plus its table id, both typed System.Guid, so
            // a reader can look the grade up again rather than reading its strengths here.
            mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.BoltGrade.MprlElementID", Value = boltAss.BoltGradeID, Type = typeof(Guid).ToString() });
            mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.BoltGrade.MprlTableID", Value = boltAss.BoltGradeTableID, Type = typeof(Guid).ToString() });
            mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.Diameter", Value = boltAss2.Diameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.Borehole", Value = boltAss2.BoreHole, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.HeadDiameter", Value = boltAss2.HeadDiameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.DiagonalHeadDiameter", Value = boltAss2.DiagonalHeadDiameter, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.HeadHeight", Value = boltAss2.HeadHeight, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.GrossArea", Value = boltAss2.GrossCssArea, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.TensileStressArea", Value = boltAss2.TensileStressArea, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.NutThickness", Value = boltAss2.NutThickness, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.WasherThickness", Value = boltAss2.WasherThickness, Type = typeof(double).ToString() });
			// The key is WasherAtHead, while the property read is WasherAtHeat. Code that looks up
			// this flag must use the key name.
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.WasherAtHead", Value = boltAss.WasherAtHeat, Type = typeof(bool).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "BoltAssembly.WasherAtNut", Value = boltAss.WasherAtNut, Type = typeof(bool).ToString() });

			return mm;
		}

		/// <summary>
		/// Headed stud grade writes the bolt-like strengths and the Ps, Pbb and Pt values under its
		/// own prefix. It adds no duplicate MaterialType entry.
		/// </summary>
		private static MprlElementData CreateMedMaterialHeadedStud(IMprlElement source, bool isFromUserTable)
		{
			var mm = new MprlElementData();
			AddElementProperties(mm, source, isFromUserTable);
			AddBasicMaterialData(mm, source);
			var bolt = source as IMprlMaterialHeadedStudGrade;
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Fub", Value = bolt.Fub, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Fyb", Value = bolt.Fyb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Elongation", Value = bolt.Elongation, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Ps", Value = bolt.Ps, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Pbb", Value = bolt.Pbb, Type = typeof(double).ToString() });
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Pt", Value = bolt.Pt, Type = typeof(double).ToString() });
			// The element name is also stored inside Data, in addition to MprlElementData.Name set
			// by the helpers.
			mm.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterialHeadedStudGrade.Name", Value = bolt.Name, Type = typeof(string).ToString() });
			return mm;
		}

		/// <summary>
		/// Copies identity fields onto the result and does not touch Data. Every converter here
		/// calls it first, so identity is set before any property entry is added.
		/// </summary>
		private static void AddElementProperties(MprlElementData mat, IMprlElement source, bool isFromUserTable)
		{
			mat.UniqueElementId = source.UniqueElementId;
			mat.DatabaseTableUniqueId = source.DatabaseTableUniqueId;
			mat.IsFromUserTable = isFromUserTable;
			mat.Name = source.Name;
		}

		/// <summary>
		/// Appends the nine shared IMprlMaterial entries in fixed order, starting with CountryCode
		/// and ending with MaterialType. It also sets Name again to the same value
		/// AddElementProperties already set.
		/// </summary>
		private static void AddBasicMaterialData(MprlElementData mat, IMprlElement source)
		{
			// Relies on the element implementing IMprlMaterial. Otherwise material is null, and
			// the CountryCode read on the next data line throws NullReferenceException.
			var material = source as IMprlMaterial;
			mat.Name = source.Name;
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.CountryCode", Value = material.CountryCode.ToString(), Type = typeof(string).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.E", Value = material.E, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.G", Value = material.G, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.Poisson", Value = material.Poisson, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.SpecificHeat", Value = material.SpecificHeat, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.ThermalConductivity", Value = material.ThermalConductivity, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.ThermalExpansion", Value = material.ThermalExpansion, Type = typeof(double).ToString() });
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.UnitMass", Value = material.UnitMass, Type = typeof(double).ToString() });
			// This is the MaterialType entry that the welding and bolt-grade converters follow
			// with a second, fixed-value entry under the same key.
			mat.Data.Add(new PropertyDescriptor() { Name = "IMprlMaterial.MaterialType", Value = material.MaterialType.ToString(), Type = typeof(string).ToString() });
		}

		/// <summary>
		/// Created once, when the class is first used, and shared by all calls. It is only used for
		/// the warning about unsupported elements.
		/// </summary>
		private static readonly IIdeaLogger _ideaLogger = IdeaDiagnostics.GetLogger("mprldatacontractfactory");
	}

	#endregion
}
