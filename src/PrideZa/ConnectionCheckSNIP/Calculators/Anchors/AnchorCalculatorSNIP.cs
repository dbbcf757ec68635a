/*
 * Evaluates the resistance checks of one anchor bolt for one load case and writes every
 * intermediate value and unity check into the shared result object ctx. The constructor stores
 * ctx, the steel settings and the anchorage type factory. Initialize must run first: it copies
 * connector, grid and force data into ctx and the private fields, then derives forces, factors,
 * material strengths, washer area and stand-off geometry. ExecuteChecks asks the factory for an
 * anchorage calculation, which calls back into the public check methods of this instance. Several
 * checks read values that earlier checks left in ctx, so the interaction checks must come after
 * the single checks they combine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material.RUS;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using UnityCheckManager = PrideZa.ConnectionCheck.Common.UnityCheckManager;
using SyneLin.ConnectionCalculator;
using CI.Connections.Data.Detailing;
using CI.Connections.Data;

namespace PrideZa.ConnectionCheckSNIP.Calculators.Anchors
{
	public class AnchorCalculatorSNIP : IAnchorCalculatorSNIP
	{
		/// <summary>
		/// Result record that every method mutates; the same instance goes to UnityCheckManager and
		/// to the anchorage calculation, so its fields are how checks pass values to each other.
		/// </summary>
		private readonly AnchorCheckResDataExt ctx;
		/// <summary>
		/// Source of the code factors, the cracked-concrete flag and the defaults substituted in
		/// GetFactors.
		/// </summary>
		private readonly SteelRU steelSettings;
		private readonly IAnchorageTypeFactory anchorageTypeFactory;

		/// <summary>
		/// Set only by Initialize; these fields are null until then, so every check depends on
		/// Initialize having run.
		/// </summary>
		private IConnector connector;
		private IList<IOpenConnectorGridPart> allConnectedPlates;
		private IOpenAnchorGrid fanchorGrid;
		private IConcreteBlock concreteBlock;

		private AnchorGeometryData anchorGeom;
		private IList<double> edgeDistances;
		private IList<double> interDistances;
		/// <summary>
		/// Filled by GetBoltProperties and read by GetFactors and AnchorBearingResistanceCheck.
		/// </summary>
		private int numOfBolts;
		private AccuracyClassSNIP accuracyClassSNIP;

		/// <exception cref="ArgumentNullException"></exception>
		public AnchorCalculatorSNIP(AnchorCheckResDataExt ctx, SteelRU steelSettings, IAnchorageTypeFactory anchorageTypeFactory)
		{
			// All three arguments are validated before any field is assigned, so a failed
			// construction leaves nothing half set.
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
			ArgumentNullException.ThrowIfNull(anchorageTypeFactory, nameof(anchorageTypeFactory));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
			this.anchorageTypeFactory = anchorageTypeFactory;
		}

		/// <summary>
		/// Must be called before any check. Apart from the constructor's checks, no arguments are
		/// null-checked; connector, fanchorGrid and anchorsInteractionBetweenBasePlates are
		/// dereferenced directly.
		/// </summary>
		public void Initialize(
			IConnector connector,
			IList<IOpenConnectorGridPart> allConnectedPlates,
			KeyValuePair<int, string> loadCase,
			BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes,
			IInternalForce integralForce,
			IOpenAnchorGrid fanchorGrid,
			AnchorGeometryData anchorGeometryData,
			IList<double> edgeDistances,
			IList<double> interDistances,
			bool areBasePlatesAnchorsOfSameType,
			IAnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates)
		{
			ctx.Anchor = true;
			ctx.AnchorType = fanchorGrid.AnchorTypeData;
			ctx.AnchorWasherPlateSize = CalculatorUtil.GetAnchorWasherPlateSize(fanchorGrid);
			ctx.Id = connector.UniqueId;
			ctx.Name = $"{ConnectionBasicConstants.AnchorLabel}{connector.UniqueId}";
			ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;
			ctx.NumberOfShearPlanes = anchorBoltInternalForcesShearPlanes.Count;
			ctx.ShearPlaneThread = fanchorGrid.ShearPlaneThread;
			ctx.ConnectorFu = connector.Properties.fu;
			ctx.ConnectorFy = CalculatorUtil.GetAnchorYieldStrength(fanchorGrid, connector);
			ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
			ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
			ctx.ConnectorDiameter = connector.Properties.Diameter;
			ctx.BoreHoleDiameter = connector.Properties.BoreHole;
			ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);
			// Both service factors take the same ServiceFactorGammaC value, so tension, shear,
			// bearing and bending resistances all use one factor.
			ctx.PhiBoltTensionShear = this.steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;
			ctx.PhiNsSNIP = this.steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;
			ctx.Fc = fanchorGrid.ConcreteBlock.Material.Fc;
			ctx.Hemb = connector.Length;
			ctx.BasePlateContactType = CalculatorUtil.GetBasePlateContactType(fanchorGrid);
			ctx.ConeBreakoutCheckType = ConeBreakoutCheckType.Physical;
			ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
			ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInTension(connector);
			ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInShear(connector);
			ctx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces = anchorsInteractionBetweenBasePlates.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();

			this.connector = connector;
			this.allConnectedPlates = allConnectedPlates;
			this.fanchorGrid = fanchorGrid;
			concreteBlock = fanchorGrid.ConcreteBlock;
			anchorGeom = anchorGeometryData;
			this.edgeDistances = edgeDistances;
			this.interDistances = interDistances;
			// The order matters: SetStandOffProperties reads the BoltShearForces set here,
			// GetFactors needs numOfBolts and accuracyClassSNIP from GetBoltProperties, and
			// GetMaterialProperties and SetWasherPlatesProperties read ctx values assigned above.
			ExtractTensionShearForces(anchorBoltInternalForcesShearPlanes);
			GetBoltProperties();
			GetFactors();
			SetWasherPlatesProperties();
			GetMaterialProperties();
			SetStandOffProperties();
			CalculatorUtil.SetShearForceTransferMethod(fanchorGrid, ctx);
			CalculatorUtil.CalculateIntegralForces(integralForce, ctx);
		}

		/// <summary>
		/// [LOC] 32.4.4.1
		/// </summary>
		public void BoltTensionResistanceCheck(bool defaultCalculation = false) 
		{
			// Resistance is tensile area times Rba times the service factor, divided by k0; with
			// area 245e-6, Fy 235e6 (Rba 188e6), factor 1 and k0 1.05 this gives 46060 / 1.05 ≈
			// 43867.
			ctx.BoltTensionResistance = ctx.ConnectorTensileArea * ctx.Rba_SNIP * ctx.PhiBoltTensionShear / ctx.CoeffK0SNIP;

			// With defaultCalculation only the resistance is produced; no unity check is computed
			// and UnityCheckManager is not updated, which the stand-off capacity methods rely on.
			if (defaultCalculation) 
				return;

			// Not clamped, so a negative tension force gives a negative ratio;
			// InteractionTensionShearSteelCheck takes its absolute value.
			ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckTension, UnityCheckType.Tension);
		}

		/// <summary>
		/// [LOC] 32.4.4.6
		/// </summary>
		public void ConcretePullOutResistanceCheck() 
		{
			// The pull-out coefficient is 7.5 for cracked and 10.5 for uncracked concrete.
			ctx.CoeffK2PullOut = IsCrackedConcrete ? 7.5 : 10.5;
			// Ah comes from SetWasherPlatesProperties and is only set there for circular or
			// rectangular washer plates.
			ctx.Nnp_SNIP = ctx.CoeffK2PullOut * ctx.Ah * ctx.Fc;
			ctx.ConcretePullOutResistance = ctx.Nnp_SNIP / ctx.GammaBt_SNIP / ctx.GammaNp_SNIP;
			// Negative ratios from compressive bolt force are clamped to zero.
			ctx.UnityCheckConcretePullOutRes = Math.Max(ctx.BoltTensionForce / ctx.ConcretePullOutResistance, 0);

			UnityCheckManager.Update(ctx, ctx.UnityCheckConcretePullOutRes, UnityCheckType.Tension);
		}

		/// <summary>
		/// [LOC] 32.4.4.7
		/// </summary>
		public void AnchorBearingResistanceCheck() 
		{
			// Tracks the smallest resistance-to-force ratio, which marks the plate with the least
			// reserve; starting at MaxValue lets the first valid plate be recorded.
			double minBearingUnityCheck = double.MaxValue;

			// edgeDistances and ctx.BoltBearForces are indexed by the same plate index, so both
			// must have at least as many entries as allConnectedPlates.
			for (int i = 0; i < allConnectedPlates.Count; i++) 
			{		
				var edgeDistToLoad = edgeDistances[i];
				// An empty list means no neighbouring bolt, so MaxValue is used; a non-empty list
				// shorter than the plate count yields 0 for missing indices.
				var interDistToLoad = interDistances.Count != 0 ? interDistances.ElementAtOrDefault(i) : double.MaxValue;

				// A plate with both distances zero carries no bearing and is skipped.
				if (edgeDistToLoad == 0 && interDistToLoad == 0) 
					continue;

				IOpenPlate plate = allConnectedPlates[i].Plate;
				// Only Russian steel materials are accepted; any other material throws.
				var material = plate.Material as IMatSteelRUS ?? throw new InvalidCastException();
				var Ryp = material.GetFy(plate.Thickness);

				var Rbp = UtilSNIP.GetPlateDesignBearingStrength(material.GetFu(plate.Thickness), accuracyClassSNIP, material);

				var gammaB = UtilSNIP.GetGamaB_Bearing(connector, edgeDistToLoad, interDistToLoad, Ryp, numOfBolts, accuracyClassSNIP, out var detError);

				// Detailing failures for a plate replace its resistance calculation; the error
				// container is created lazily on the first failing plate and each result is tagged
				// with the plate name.
				if (detError.Results.Count > 0)
				{
					if (ctx.BearingDetailingErrorsSNIP == null)
					{
						ctx.BearingDetailingErrorsSNIP = new DetailingChecksBolt(connector);
					}
					foreach (var itm in detError.Results)
					{
						itm.TargetElementName = plate.Name;
						ctx.BearingDetailingErrorsSNIP?.AppendDetailingCheck(itm);
					}
				}
				else
				{
					// Bearing resistance is Rbp × d × t × gammaB × factor; for example Rbp 450e6,
					// d 0.024, t 0.02, gammaB 0.9, factor 1 gives 194400.
					double R_bearingRd = Rbp * ctx.ConnectorDiameter * plate.Thickness * gammaB * ctx.PhiBoltTensionShear;
					// A zero bearing force yields +Infinity, which is never below MaxValue, so
					// unloaded plates are never recorded as critical.
					if (R_bearingRd / ctx.BoltBearForces[i] < minBearingUnityCheck)
					{
						minBearingUnityCheck = R_bearingRd / ctx.BoltBearForces[i];

						ctx.BearingResistance = R_bearingRd;
						ctx.BoltBearingForce = ctx.BoltBearForces[i];
						ctx.CriticalPlateThickness = allConnectedPlates[i].Plate.Thickness;
						ctx.Rbp_SNIP = Rbp;
						ctx.GammaB_BearingSNIP = gammaB;
					}
				}
			}


			// A detailing error on any plate discards the bearing values recorded from all plates.
			if (ctx.BearingDetailingErrorsSNIP != null && ctx.BearingDetailingErrorsSNIP.Results.Count > 0)
			{
				PurgeBearingValues();
			}
		}

		private void PurgeBearingValues()
		{
			// The chained assignment sets all five values to NaN in one statement.
			ctx.BearingResistance = ctx.BoltBearingForce = ctx.CriticalPlateThickness = ctx.CriticalPlateTensileStrength = ctx.GammaB_BearingSNIP = double.NaN;
		}

		/// <summary>
		/// [LOC] 37.1.5.3
		/// </summary>
		public void ConeTensionBreakoutResistanceCheck() 
		{
			ctx.ListOfAncAnchorIDs = anchorGeom.ListOfAncAnchorIDs;
			ctx.Heff = anchorGeom.Heff;
			ctx.IsHeffReduced = anchorGeom.HeffReduction != 0;
			ctx.HeffReduction = anchorGeom.HeffReduction;
			ctx.CaMin = anchorGeom.CaMin;
			ctx.CaMax = anchorGeom.CaMax;
			ctx.S_AncMax = Math.Max(anchorGeom.SxAnc, anchorGeom.SyAnc);

			ctx.FtAnc = anchorGeom.Ft;
			// Critical edge distance is 1.5 heff and critical spacing twice that; heff 0.2 gives
			// 0.3 and 0.6.
			ctx.EdgeDistanceCcrn = 1.5 * ctx.Heff;
			ctx.SpacingScrn = 2 * ctx.EdgeDistanceCcrn;

			// Eccentricity factor 1/(1 + 2e/Scrn), capped at 1; e 0.06 with Scrn 0.6 gives 1/1.2 ≈
			// 0.833.
			ctx.PsiEcNx = Math.Min(1 / (1 + 2 * anchorGeom.eNx / ctx.SpacingScrn), 1);
			ctx.PsiEcNy = Math.Min(1 / (1 + 2 * anchorGeom.eNy / ctx.SpacingScrn), 1);
			ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;

			ctx.EccNx = anchorGeom.eNx;
			ctx.EccNy = anchorGeom.eNy;
			ctx.EccN = Math.Sqrt(Math.Pow(ctx.EccNx, 2) + Math.Pow(ctx.EccNy, 2));

			// Edge factor 0.7 + 0.3·caMin/Ccrn, capped at 1; caMin 0.15 with Ccrn 0.3 gives 0.85.
			ctx.PsiSn = Math.Min(0.7 + 0.3 * ctx.CaMin / ctx.EdgeDistanceCcrn, 1);

			// Evaluates as 0.5 + 5·heff, so it reaches the cap of 1 once heff is 0.1 or more; heff
			// 0.2 gives 1.
			ctx.PsiRen = Math.Min(0.5 + ctx.Heff / 200 * 1000, 1);

			// Reference projected area of a single anchor, the square of the critical spacing.
			ctx.Acn0 = Math.Pow(ctx.SpacingScrn, 2);
			ctx.Acn = anchorGeom.Anc;
			// Fc is divided by 1e6 and heff multiplied by 1000 before use; k1 8.4, Fc 25e6 and
			// heff 0.2 give 8.4 × 5 × 200^1.5 ≈ 118794.
			ctx.Nrkc0 = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1000000) * Math.Pow(ctx.Heff * 1000, 1.5);
			ctx.ConeBreakoutResistance = ctx.Nrkc0 / ctx.GammaBt_SNIP / ctx.GammaNc_SNIP * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn;
			// Uses the group tension FtAnc from the geometry data rather than the single bolt
			// force.
			ctx.UnityCheckConeTensionRes = ctx.FtAnc / ctx.ConeBreakoutResistance;

			UnityCheckManager.Update(ctx, ctx.UnityCheckConeTensionRes, UnityCheckType.Tension);
		}

		/// <summary>
		/// [LOC] 37.1.5.3
		/// </summary>
		public void ConcreteSideFaceBlowOutResistanceCheck() { }

		/// <summary>
		/// [LOC] 32.4.4.3
		/// </summary>
		public void AnchorShearResistanceCheck() 
		{
			// Uses the gross area, the shear strength Rbs and the gammaB factor from GetFactors.
			ctx.BoltShearResistanceAnchor = ctx.Rbs_SNIP * ctx.ConnectorGrossArea * ctx.GammaB_ShearSNIP * ctx.PhiBoltTensionShear;
			// BoltShearForce is the largest force over all shear planes.
			ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;
			UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
		}

		/// <summary>
		/// [LOC] 32.4.4.5
		/// </summary>
		public void AnchorShearResistanceCheckLeverArm() 
		{
			// When the shear plane passes through the thread, the reduced diameter ds is used
			// instead of the nominal diameter.
			ctx.Wel = GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ds : ctx.ConnectorDiameter);
			ctx.Mns0_SNIP = 1.2 * ctx.Wel * ctx.ConnectorFu;
			// A zero resistance means the tension check has not run yet; calling it here also sets
			// UnityCheckTension and updates UnityCheckManager.
			if (ctx.BoltTensionResistance == 0) 
				BoltTensionResistanceCheck();

			// The tension ratio reduces the moment capacity and is clamped at zero; a ratio of 0.4
			// leaves 0.6 × Mns0, and 1 or more leaves nothing.
			ctx.MnsSNIP = Math.Max(ctx.Mns0_SNIP * (1 - ctx.BoltTensionForce / ctx.BoltTensionResistance), 0);
			// BasePlateContact is read here whatever its type, whereas SetStandOffProperties sets
			// GroutTh only for grouted contact.
			ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
			ctx.AlphaM = 2;
			// With d 0.024, grout 0.03 and plate 0.03 the arm is (0.012 + 0.03 + 0.015) / 2 =
			// 0.0285.
			ctx.LeverArm = (0.5 * ctx.ConnectorDiameter + ctx.GroutTh + 0.5 * ctx.BasePlateTh) / ctx.AlphaM;
			ctx.BoltShearResistanceAnchorLeverArm = ctx.MnsSNIP / ctx.LeverArm * ctx.GammaB_ShearSNIP * ctx.PhiBoltTensionShear;
			// Overwrites the value written by AnchorShearResistanceCheck, so ctx keeps whichever
			// shear check ran last.
			ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchorLeverArm;

			UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
		}

		/// <summary>
		/// [LOC] 37.1.5.4
		/// </summary>
		public void ConcreteShearBreakOutResistanceCheck() 
		{
			// The edge-failure coefficient is 2 for cracked and 2.8 for uncracked concrete.
			ctx.CoeffK3EdgeFailure_SNIP = IsCrackedConcrete ? 2 : 2.8;
			ctx.Hc = concreteBlock.Depth;
			// Load-bearing length: up to 24 mm diameter it is min(hemb, 12d); above that min(hemb,
			// max(8d, 0.3)); d 0.02 with hemb 0.5 gives 0.24, d 0.03 gives 0.3.
			ctx.Lf = ctx.ConnectorDiameter <= 0.024 ? Math.Min(ctx.Hemb, 12 * ctx.ConnectorDiameter) : Math.Min(ctx.Hemb, Math.Max(8 * ctx.ConnectorDiameter, 0.3));

			// Per-load-case lookups keyed by ctx.LoadCaseId; gridTooDistantSegments is
			// null-checked below before use.
			anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var currentLoadCaseIntegralForces);
			anchorGeom.IsLoadCaseGridTooDistantFromSegment.TryGetValue(ctx.LoadCaseId, out var gridTooDistantSegments);
			anchorGeom.AvcAreas.TryGetValue(ctx.LoadCaseId, out var avcAreas);
			var normVec = CalculatorUtil.GetCrtBlockNormVec(concreteBlock); 
			// Each concrete edge segment with a nonzero integral force is a candidate failure
			// surface; the most utilised one is kept.
			foreach (var segmentKVPair in currentLoadCaseIntegralForces) 
			{
				if (segmentKVPair.Value == 0.0) 
					continue;

				if (gridTooDistantSegments != null && gridTooDistantSegments.Contains(segmentKVPair.Key)) 
					continue;

				var anchorIDsOfSegment = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.ListOfAvcAnchorIDs, segmentKVPair.Key, ctx.Id);
				if (anchorIDsOfSegment == null) 
					continue;

				var avcAreaGroup = CalculatorUtil.GetSegmentDictionaryValue(avcAreas, segmentKVPair.Key, ctx.Id);
				var avcArea = avcAreaGroup.AvcArea;
				var normCa = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaNorm, segmentKVPair.Key);

				var reductionOfCa = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaReductionsPerLoadCase, segmentKVPair.Key, ctx.LoadCaseId);
				// A reduction larger than the edge distance marks the check failed and returns at
				// once, leaving later segments unevaluated and UnityCheckManager not updated.
				normCa -= reductionOfCa;
				if (normCa < 0)
				{
					ctx.ConcreteConeCheckInShearFailed = true;
					ctx.ConcreteShearBreakOutResistance = double.NaN;
					return;
				}

				var perpCa = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerp, segmentKVPair.Key);
				var perpCaMax = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerpMax, segmentKVPair.Key);


				var gridLoadCaseIntegralForceEccentricity = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.GridLoadCaseIntegralForceEccentricities, segmentKVPair.Key, ctx.LoadCaseId);

				var segmentShearBreakoutForce = CalculatorUtil.ExtractShearBreakOutForce(avcAreaGroup, segmentKVPair.Key, ctx.LoadCaseId, anchorIDsOfSegment);

				var shearBreakoutForceMag = segmentShearBreakoutForce.Magnitude;
				
				var alphaAVc = CalculatorUtil.CalculateShearBreakoutAlphaV(segmentShearBreakoutForce, segmentKVPair.Key, normVec);

				var ssin = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.Spacings, segmentKVPair.Key);
				// Index of the segment in the dictionary's key order, reported as the critical
				// segment index.
				var segIndex = currentLoadCaseIntegralForces.Keys.ToList().IndexOf(segmentKVPair.Key);

				// Side factor 0.7 + 0.3·c2/(1.5·c1), capped at 1; c1 0.2 and c2 0.15 give 0.85.
				var psiSv = Math.Min(0.7 + 0.3 * perpCa / 1.5 / normCa, 1);

				// Thickness factor, never below 1; c1 0.2 with block depth 0.2 gives √1.5 ≈ 1.22.
				var psiHv = Math.Max(1, Math.Sqrt(1.5 * normCa / ctx.Hc));

				var psiEcv = Math.Min((1 / (1 + gridLoadCaseIntegralForceEccentricity / 1.5 / normCa)), 1);

				// Load angle factor: 1 for a load normal to the edge, rising to 1/0.4 = 2.5 for a
				// load parallel to it.
				var psiAlphaV = Math.Max(Math.Sqrt(1 / ((Math.Pow(Math.Cos(alphaAVc), 2)
					+ Math.Pow(0.4 * Math.Sin(alphaAVc), 2)))), 1);

				ctx.PsiRev = 1;

				// Reference area 4.5·c1², so c1 0.2 gives 0.18.
				var Acv0 = 4.5 * Math.Pow(normCa, 2);

				var VrkcConst = ctx.CoeffK3EdgeFailure_SNIP;
							
				// exponent1 is applied to the diameter and exponent2 to the bearing length, and
				// they are stored as CoeffAlpha and CoeffBeta.
				var exponent1 = 0.1 * Math.Pow(ctx.Lf / normCa, 0.5);
				var exponent2 = 0.1 * Math.Pow(ctx.ConnectorDiameter / normCa, 0.2);

				var vrkc0 = VrkcConst
					* Math.Pow(ctx.ConnectorDiameter * 1000, exponent1)
					* Math.Pow(ctx.Lf * 1000, exponent2)
					* Math.Sqrt(ctx.Fc / 1000000)
					* Math.Pow(normCa * 1000, 1.5);

				var tempConeResistance = vrkc0 / ctx.GammaBt_SNIP / ctx.GammaVc_SNIP * avcArea / Acv0 * psiSv * psiHv * psiAlphaV * psiEcv * ctx.PsiRev;

				var currentUnityCheckShear = shearBreakoutForceMag / tempConeResistance;

				// Compares against whatever ctx already holds, so a segment is recorded only if it
				// exceeds that value; if none does, the critical fields stay unchanged.
				if (currentUnityCheckShear > ctx.UnityCheckConcreteShearBreakOutRes) 
				{
					ctx.Acv = avcArea;
					ctx.Acv0 = Acv0;
					ctx.EccV = gridLoadCaseIntegralForceEccentricity;
					ctx.SshearBreakout = ssin;
					ctx.C1 = normCa;
					ctx.C2 = perpCa;
					ctx.CaPerpMax = perpCaMax;
					ctx.CaReduction = reductionOfCa;
					ctx.PsiSv = psiSv;
					ctx.PsiHv = psiHv;
					ctx.PsiEcv = psiEcv;
					ctx.AlphaV = alphaAVc;
					ctx.PsiAlphaV = psiAlphaV;
					ctx.Vrkc0 = vrkc0;
					ctx.CoeffAlpha = exponent1;
					ctx.CoeffBeta = exponent2;
					ctx.ConcreteShearBreakOutResistance = tempConeResistance;
					ctx.UnityCheckConcreteShearBreakOutRes = currentUnityCheckShear;
					ctx.CriticalAvcSegmentIndex = segIndex;
					ctx.ListOfAvcAnchorIDs = anchorIDsOfSegment;
					ctx.CriticalSegmentShearConeBreakoutForce = shearBreakoutForceMag;

					// The reduction flag is copied only when the geometry data has an entry for
					// this segment.
					if (anchorGeom.IsCa1Reduced.TryGetValue(segmentKVPair.Key, out var isCa1Reduced))
					{
						ctx.IsCa1ReducedInAvcCalculation = isCa1Reduced;
					}
				}
			}

			UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteShearBreakOutRes, UnityCheckType.Shear);
		}

		/// <summary>
		/// [LOC] 37.1.5.5
		/// </summary>
		public void ConcreteShearPryOutResistanceCheck() 
		{
			// Pry-out uses the default geometry values rather than the reduced heff and caMin used
			// by the cone check.
			double PsiSvpry = Math.Min(0.7 + 0.3 * anchorGeom.DefaultCaMin / 1.5 / anchorGeom.DefaultHeff, 1);

			double PsiRevpry = Math.Min(0.5 + anchorGeom.DefaultHeff / 200 * 1000, 1);


			double PsiEcvpry = 1;

			// 9·heff² equals (3·heff)², the same reference area as Acn0, used here as the area
			// divisor.
			double Nrkc0default = 9 * Math.Pow(anchorGeom.DefaultHeff, 2);
			double NrkcDefault = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1000000) * Math.Pow(anchorGeom.DefaultHeff * 1000, 1.5);
			ctx.NrkcDefault = NrkcDefault / ctx.GammaBt_SNIP * anchorGeom.DefaultAnc / Nrkc0default * PsiSvpry * PsiRevpry * PsiEcvpry;

			// Pry-out resistance is the pry-out factor k (default 2) times the default cone
			// resistance, divided by gammaVcp.
			ctx.ConcretePryOutfailureResistance = ctx.CoeffPryOutK_SNIP * ctx.NrkcDefault / ctx.GammaVcpSNIP;

			//for standard check
			anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var currentLoadCaseIntegralForces);
			// Demand is the grid's total shear from the critical segment forces of this load case,
			// not the single bolt force.
			ctx.ShearBreakOutForce = CalculatorUtil.CalculateGridIntegralShearForce(currentLoadCaseIntegralForces);
			ctx.UnityCheckPryOutfailureResistanceRes = ctx.ShearBreakOutForce / ctx.ConcretePryOutfailureResistance;

			UnityCheckManager.Update(ctx, ctx.UnityCheckPryOutfailureResistanceRes, UnityCheckType.Shear);
		}

		/// <summary>
		/// [LOC] 32.4.4.4
		/// </summary>
		public void InteractionTensionShearCheck() 
		{
			InteractionTensionShearSteelCheck();
			InteractionTensionShearConcreteCheck();
			// The governing interaction is the larger of the steel and concrete sums.
			ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShearSteel, ctx.InteractionTensionShearConcrete);
		}

		/// <summary>
		/// [LOC] 37.1.5.1
		/// </summary>
		public void StandOffCompressionCapacity(bool defaultCalculation = false) {
			BoltTensionResistanceCheck(defaultCalculation);
			// Compression resistance of a stand-off anchor is taken equal to its tension
			// resistance.
			ctx.CompressionResistance = ctx.BoltTensionResistance;
		}

		public void StandOffTensileCapacityCheck(bool defaultCalculation = false) 
		{
			BoltTensionResistanceCheck(defaultCalculation);
		}

		public void StandOffShearCapacityCheck() 
		{
			AnchorShearResistanceCheck();
		}

		public void StandOffBendingCapacityCheck() 
		{
			// Plastic modulus from the thread-reduced diameter ds.
			ctx.Wpl = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(ctx.ds);
			ctx.MomentResistance = ctx.Wpl * ctx.Rba_SNIP * ctx.PhiBoltTensionShear;
			// BoltMomentForce is set only for grouted contact in SetStandOffProperties.
			ctx.UnityCheckBending = ctx.BoltMomentForce / ctx.MomentResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckBending, UnityCheckType.Bending);
		}

		/// <summary>
		/// [LOC] 37.1.5.2
		/// </summary>
		public void InteractionTensionShearSteelCheck() 
		{
			// Combines all tension and all shear unity checks; the governing value of each group
			// is raised to 1.5 and summed, so 0.6 and 0.5 give 0.465 + 0.354 ≈ 0.818.
			var TensilePoweredValues = new List<double> { Math.Abs(ctx.UnityCheckTension), ctx.UnityCheckConcretePullOutRes, ctx.UnityCheckConeTensionRes };
			var shearPoweredValues = new List<double> { ctx.UnityCheckShearRes, ctx.UnityCheckPryOutfailureResistanceRes, ctx.UnityCheckConcreteShearBreakOutRes };

			var tempMax = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(TensilePoweredValues);
			ctx.InteractionTensionShearSteel = Math.Pow(tempMax, 1.5) + Math.Pow(UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(shearPoweredValues), 1.5);

			// Interaction results are reported under the Bending unity check type.
			UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel, UnityCheckType.Bending);
		}

		/// <summary>
		/// [LOC] 37.1.5.2
		/// </summary>
		public void InteractionTensionShearConcreteCheck() 
		{
			// Same 1.5-power sum, limited to the concrete failure modes.
			var TensilePoweredValues = new List<double> { ctx.UnityCheckConcretePullOutRes, ctx.UnityCheckConeTensionRes };
			var shearPoweredValues = new List<double> { ctx.UnityCheckPryOutfailureResistanceRes, ctx.UnityCheckConcreteShearBreakOutRes };

			var tempMax = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(TensilePoweredValues);
			ctx.InteractionTensionShearConcrete = Math.Pow(tempMax, 1.5) + Math.Pow(UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(shearPoweredValues), 1.5);

			UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete, UnityCheckType.Bending);
		}

		public void StandOffInteractionTensionShearSteelCheck() 
		{
			// Linear sum of tension and bending ratios; the tension and bending capacity checks
			// must have set both resistances first.
			ctx.InteractionTensionShearSteel = Math.Abs(ctx.BoltTensionForce) / ctx.BoltTensionResistance + ctx.BoltMomentForce / ctx.MomentResistance;
			UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel, UnityCheckType.Bending);
		}

		public void StandOffInteractionTensionShearConcreteCheck() 
		{

			// Only positive bolt tension enters the power sum; otherwise the concrete interaction
			// is just the governing shear ratio.
			if (ctx.BoltTensionForce > 0)
			{
				var TensilePoweredValues = new List<double> { ctx.UnityCheckConeTensionRes, ctx.UnityCheckConcretePullOutRes };
				var shearPoweredValues = new List<double> { ctx.UnityCheckPryOutfailureResistanceRes, ctx.UnityCheckConcreteShearBreakOutRes };

				var tempMax = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(TensilePoweredValues);
				ctx.InteractionTensionShearConcrete = Math.Pow(tempMax, 1.5) + Math.Pow(UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(shearPoweredValues), 1.5);
			}
			else
			{
				var shearPoweredValues = new List<double> { ctx.UnityCheckPryOutfailureResistanceRes, ctx.UnityCheckConcreteShearBreakOutRes };
				var maxShear = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(shearPoweredValues);

				ctx.InteractionTensionShearConcrete = maxShear;
				
			}
			UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete, UnityCheckType.Bending);
		}

		private void GetFactors()
		{
			// A zero setting means unset, so each factor falls back to a default: k0 1.05, gammaBt
			// 1.5, gammaNc and gammaNp 1.2, gammaVc and gammaVcp 1, pry-out factor 2.
			ctx.GammaB_ShearSNIP = UtilSNIP.GetGamaB_Shear(accuracyClassSNIP, numOfBolts);
			ctx.CoeffK0SNIP = steelSettings.Calculation.Analysis.AnalysisGeneral.FactorForAnchorLoadingType == 0 ? 1.05 : steelSettings.Calculation.Analysis.AnalysisGeneral.FactorForAnchorLoadingType;						
			ctx.GammaBt_SNIP = steelSettings.Calculation.Analysis.CodeFactors.FactorForConcreteGammaBt == 0 ? 1.5 : steelSettings.Calculation.Analysis.CodeFactors.FactorForConcreteGammaBt;
			ctx.GammaNc_SNIP = steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaNc == 0 ? 1.2 : steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaNc;
			ctx.GammaNp_SNIP = steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaNp == 0 ? 1.2 : steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaNp;
			ctx.GammaVc_SNIP = steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaVc == 0 ? 1 : steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaVc;
			ctx.GammaVcpSNIP = steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaVcp == 0 ? 1 : steelSettings.Calculation.Analysis.CodeFactors.FactorForAnchorInstalationGammaVcp;
			ctx.CoeffPryOutK_SNIP = steelSettings.Calculation.Analysis.ConcreteBlock.FactorForConcretePryoutFailure == 0 ? 2 : steelSettings.Calculation.Analysis.ConcreteBlock.FactorForConcretePryoutFailure;
			// Cone breakout k1 is 8.4 for cracked and 11.8 for uncracked concrete.
			ctx.CoeffK1ConeBreakOut = IsCrackedConcrete ? 8.4 : 11.8;
		}

		private void ExtractTensionShearForces(BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes)
		{
			ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(anchorBoltInternalForcesShearPlanes);
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(anchorBoltInternalForcesShearPlanes);
			ctx.BoltShearForce = ctx.BoltShearForces.Max();
			ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);
		}


		private bool IsCrackedConcrete => steelSettings.Calculation.Analysis.ConcreteBlock.CrackedConcrete;

		private void GetBoltProperties()
		{

			// The bolt count is the number of fasteners in the whole anchor grid and feeds the
			// gammaB factors.
			numOfBolts = fanchorGrid.Fasteners.Count;

			accuracyClassSNIP = UtilSNIP.GetAccuracyClassSNIP(connector);
		}

		private void GetMaterialProperties()
		{
			ctx.Rbt_SNIP = UtilSNIP.GetDesignTensileStrength(connector.Properties.fu);
			ctx.Rbs_SNIP = UtilSNIP.GetDesignShearStrength(connector.Properties.fy, connector.Properties.fu);
			// Rba is 80 % of the yield strength from ctx.ConnectorFy, not of
			// connector.Properties.fy.
			ctx.Rba_SNIP = 0.8 * ctx.ConnectorFy;
		}

		private void SetWasherPlatesProperties()
		{
			switch (ctx.AnchorType)
			{
				case AnchorType.WasherPlateCircular:
					// For a circular washer of diameter D, thickness is (D − d)/6 and the bearing
					// area is the ring π/4·(D² − d²); D 0.08 with d 0.024 gives about 0.00457.
					ctx.WasherThickness = (ctx.AnchorWasherPlateSize - ctx.ConnectorDiameter) / 6;
					ctx.Ah = 0.25 * Math.PI * (Math.Pow(ctx.AnchorWasherPlateSize, 2) - Math.Pow(ctx.ConnectorDiameter, 2));
					break;
				case AnchorType.WasherPlateRectangular:
					// A square washer's bearing area is D² minus the bolt's circular area.
					ctx.Ah = Math.Pow(ctx.AnchorWasherPlateSize, 2) - 0.25 * Math.PI * Math.Pow(ctx.ConnectorDiameter, 2);
					break;
				// Other anchor types leave Ah and WasherThickness untouched.
				default:
					return;
			}
		}

		private void SetStandOffProperties()
		{
			ctx.ds = GenericCalculatorCommon.GetConnectorDiameterReducedByThread(connector.Properties.ConnectorTensileArea);
			// The base plate is cast to IWeldable, which throws if it is not one.
			ctx.BasePlateTh = ((IWeldable)fanchorGrid.BasePlate).Thickness;
			if (fanchorGrid?.BasePlateContact?.Type == BasePlateContactType.Grouted)
			{
				ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
				// Gap and shear lever arm are grout thickness + d/2 + plate thickness/2; 0.03 +
				// 0.012 + 0.015 gives 0.057.
				ctx.StandOffGap = ctx.LeverArmShear = fanchorGrid.BasePlateContact.Thickness + ctx.ConnectorDiameter / 2 + ((IWeldable)fanchorGrid.BasePlate).Thickness / 2;
				// The stand-off moment is the largest absolute shear over the shear planes times
				// the gap.
				ctx.BoltMomentForce = Math.Abs(ctx.BoltShearForces.Max()) * ctx.StandOffGap;
			}
		}

		public void ExecuteChecks()
		{
			// The factory picks the anchorage calculation from ctx, and that calculation decides
			// which of this class's checks run and in what order.
			anchorageTypeFactory.GetAnchorageCalculation(ctx).ExecuteResistanceChecks(this);
			UnityCheckManager.SetCheckStatus(ctx);
		}
	}
}
