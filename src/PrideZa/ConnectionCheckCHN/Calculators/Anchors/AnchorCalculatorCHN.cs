/*
 * Computes the steel and concrete resistance checks for one anchor under one load case, and writes
 * every intermediate value and unity check into a shared result object. The constructor receives
 * that object, the steel code settings and a factory. Initialize then copies connector, material,
 * load and grid data into the object and stores the grid, concrete block and precomputed geometry
 * that the checks read. ExecuteChecks asks the factory for an anchorage calculation, which calls
 * back into the individual check methods, and then sets the overall status. Each check reports its
 * ratio to UnityCheckManager, and the interaction checks combine ratios that earlier checks left
 * in the result object.
 */
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material.CHN;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckCHN.Calculators.Anchors;

public class AnchorCalculatorCHN : IAnchorCalculatorCHN
{
	/// <summary>
	/// Result object shared by every method. Initialize writes the inputs, and each check reads
	/// earlier results from it and stores its own intermediate values and unity checks there.
	/// </summary>
	private readonly AnchorCheckResDataExt ctx;

	private readonly SteelCHN steelSettings;
	private readonly IAnchorageTypeFactory anchorageTypeFactory;

	/// <summary>
	/// Assigned only in Initialize, together with fanchorGrid and anchorGeom. Checks that read
	/// these fields need Initialize to have run first.
	/// </summary>
	private IConcreteBlock concreteBlock;

	private IOpenAnchorGrid fanchorGrid;
	private AnchorGeometryData anchorGeom;

	/// <summary>
	/// Turns the characteristic resistance from yield strength and tensile area into a design value
	/// with GammaRsN. With defaultCalculation true, only the resistances are stored and nothing is
	/// reported. Later checks can then read BoltTensionResistance without a tension ratio entering
	/// the results.
	/// </summary>
	public void BoltTensionResistanceCheck(bool defaultCalculation = false)
	{
		ctx.Nrks = GenericCalculatorCHN.AnchorTensionResistanceCharacteristic(ctx.ConnectorFy, ctx.ConnectorTensileArea);
		ctx.BoltTensionResistance = GenericCalculatorCHN.AnchorDesignResistance(ctx.Nrks, ctx.GammaRsN_CHN);
		if (!defaultCalculation)
		{
			ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckTension);
		}
	}

	/// <summary>
	/// Copies the group geometry into ctx and builds the cone resistance from a single-anchor value
	/// scaled by an area ratio and three reduction factors.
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
		ctx.EccNx = anchorGeom.eNx;
		ctx.EccNy = anchorGeom.eNy;

		// The critical spacing is three times heff, so heff 0.1 gives 0.3.
		var spacingScrn = 3 * anchorGeom.Heff;
		ctx.SpacingScrn = spacingScrn;

		// Eccentricity factor per axis, capped at 1. For example, eNx 0.05 with spacing 0.3 gives
		// 1/(1+0.1/0.3)=0.75, and zero eccentricity gives 1. The two axis factors are multiplied.
		ctx.PsiEcNx = Math.Min(1 / (1 + (2 * anchorGeom.eNx / spacingScrn)), 1);
		ctx.PsiEcNy = Math.Min(1 / (1 + (2 * anchorGeom.eNy / spacingScrn)), 1);
		ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;

		var edgeDistanceCcrn = GetEdgeDistanceCcrn(anchorGeom.Heff);
		ctx.EdgeDistanceCcrn = edgeDistanceCcrn;

		ctx.PsiSn = GetPsiSn(anchorGeom.CaMin, edgeDistanceCcrn);
		ctx.PsiRen = GetPsiRen(anchorGeom.Heff);
		// Acn0 is 9·heff², a square whose side equals SpacingScrn, and Acn comes from the geometry
		// data. Their ratio scales the single-anchor resistance up or down for the actual
		// projected area.
		ctx.Acn0 = GetAcn0(anchorGeom.Heff);
		ctx.Acn = anchorGeom.Anc;
		var concreteCompressionStrength = GetConcreteCompressionStrength(ctx.ConcreteCubeStrength);
		var coefficientForNrkc0 = GetCoefficientForNrkc0(ctx.CrackedConcrete);

		ctx.Nrkc0 = GetNrkc0(coefficientForNrkc0, concreteCompressionStrength, anchorGeom.Heff);
		ctx.Nrkc = ctx.Nrkc0 * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn;

		ctx.ConeBreakoutResistance = ctx.Nrkc / ctx.GammaRcN_CHN;
		// Compares the group tension FtAnc, not the single bolt force, with the design breakout
		// resistance.
		ctx.UnityCheckConeTensionRes = ctx.FtAnc / ctx.ConeBreakoutResistance;

		UnityCheckManager.Update(ctx, ctx.UnityCheckConeTensionRes);
	}

	public void ConcretePullOutResistanceCheck()
	{
	}

	public void ConcreteSideFaceBlowOutResistanceCheck()
	{
	}

	/// <summary>
	/// Basic steel shear check: characteristic shear resistance from fy and tensile area, reduced
	/// by GammaRsV and compared with the largest shear-plane force.
	/// </summary>
	public void AnchorShearResistanceCheck()
	{
		ctx.Vrks = GenericCalculatorCHN.AnchorShearResistanceCharacteristic(ctx.ConnectorFy, ctx.ConnectorTensileArea);
		ctx.BoltShearResistanceAnchor = GenericCalculatorCHN.AnchorDesignResistance(ctx.Vrks, ctx.GammaRsV_CHN);
		ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;

		UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// Shear check with a lever arm. The resistance is the smaller of a pure steel value and a
	/// value limited by bending of the anchor across grout and half the base plate.
	/// </summary>
	public void AnchorShearResistanceCheckLeverArm()
	{
		ctx.Vrks1 = 0.5 * ctx.ConnectorFy * ctx.ConnectorTensileArea;
		ctx.AlphaM = 2;
		ctx.ElasticSectionModulus = GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ConnectorDiameterReducedByThread : ctx.ConnectorDiameter);
		ctx.Mrks0 = 1.2 * ctx.ElasticSectionModulus * ctx.ConnectorFy;
		
		// If no tension resistance has been computed yet, the full tension check runs first. That
		// check also stores UnityCheckTension and reports it to the manager.
		if (ctx.BoltTensionResistance == 0)
		{
			BoltTensionResistanceCheck();
		}
		
		// Bending capacity drops linearly with the tension ratio and is clamped at 0. For example,
		// Mrks0 1000 with a ratio of 0.4 gives 600, and any ratio above 1 gives 0.
		ctx.Mrks = Math.Max(ctx.Mrks0 * (1 - ctx.BoltTensionForce / ctx.BoltTensionResistance), 0);
		
		ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
		ctx.BasePlateTh = ((IWeldable) fanchorGrid.BasePlate).Thickness;
		// The lever arm runs from half the anchor diameter, through the grout thickness, to
		// mid-thickness of the base plate.
		ctx.LeverArmShear = 0.5 * ctx.ConnectorDiameter + ctx.GroutTh + ctx.BasePlateTh / 2;
		ctx.Vrks2 = ctx.AlphaM * ctx.Mrks / ctx.LeverArmShear;
		// Keeps the smaller value and overwrites the Vrks and UnityCheckShearRes that
		// AnchorShearResistanceCheck stored, if both checks run.
		ctx.Vrks = Math.Min(ctx.Vrks1, ctx.Vrks2);

		ctx.BoltShearResistanceAnchorLeverArm = ctx.Vrks / ctx.GammaRsV_CHN;
		ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchorLeverArm;

		UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// Evaluates every critical edge segment of the current load case and keeps only the segment
	/// with the largest unity check. Its values are copied into ctx.
	/// </summary>
	public void ConcreteShearBreakOutResistanceCheck()
	{
		// The k5 factor depends only on whether the concrete is cracked.
		var k5 = ctx.CrackedConcrete ? 1.35 : 1.9;
		
		// The effective load-transfer length is the embedment length capped at eight diameters.
		ctx.Lf = Math.Min(ctx.Hemb, 8 * ctx.ConnectorDiameter);
		ctx.Hc = concreteBlock.Depth;

		anchorGeom.CriticalSegmentsLoadCaseIntegralForces
			.TryGetValue(ctx.LoadCaseId, out var criticalSegmentBearForce);

		anchorGeom.IsLoadCaseGridTooDistantFromSegment
			.TryGetValue(ctx.LoadCaseId, out var loadCaseGridTooDistantFromSegment);
		
		anchorGeom.AvcAreas
			.TryGetValue(ctx.LoadCaseId, out var shearBreakoutAreaMap);
		
		var normVector = CalculatorUtil.GetCrtBlockNormVec(concreteBlock);
		foreach (var pair in criticalSegmentBearForce)
		{
			// Segments that carry no force for this load case are skipped.
			if (pair.Value == 0) continue;
			
			// Segments marked as too far from the grid for this load case are ignored. The
			// distance set may be absent, in which case no segment is skipped for this reason.
			if (loadCaseGridTooDistantFromSegment != null &&
			    loadCaseGridTooDistantFromSegment.Contains(pair.Key))
			{
				continue;
			}
			
			// A segment without an anchor group for this anchor is skipped.
			var shearBreakoutAnchorIds = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.ListOfAvcAnchorIDs, pair.Key, ctx.Id);
			if (shearBreakoutAnchorIds == null)
			{
				continue;
			}
			
			var shearBreakoutAreaSegmentAnchorGroup = CalculatorUtil.GetSegmentDictionaryValue(shearBreakoutAreaMap, pair.Key, ctx.Id);
			var avcArea = shearBreakoutAreaSegmentAnchorGroup.AvcArea;
			var ca1 = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaNorm, pair.Key);
			var ca1Reduction = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaReductionsPerLoadCase, pair.Key, ctx.LoadCaseId);
			// Edge distance is reduced per load case. If it turns negative, the check is marked
			// failed, the resistance becomes NaN and the method returns without reporting to
			// UnityCheckManager.
			ca1 -= ca1Reduction;
			if (ca1 < 0)
			{
				ctx.ConcreteConeCheckInShearFailed = true;
				ctx.ConcreteShearBreakOutResistance = double.NaN;
				return;
			}
			var ca2 = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerp, pair.Key);
			var ca2Max = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerpMax, pair.Key);
			var eccV = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.GridLoadCaseIntegralForceEccentricities, pair.Key, ctx.LoadCaseId);
			var result = CalculatorUtil.ExtractShearBreakOutForce(shearBreakoutAreaSegmentAnchorGroup, pair.Key, ctx.LoadCaseId, shearBreakoutAnchorIds);
			var criticalSegmentShearConeBreakoutForce = result.Magnitude;
			var shearAlpha = CalculatorUtil.CalculateShearBreakoutAlphaV(result, pair.Key, normVector);
			var shearBreakoutSpacing = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.Spacings, pair.Key);
			var segments = pair.Key;
			var shearBreakoutSegments = criticalSegmentBearForce.Keys.ToList();
			// The index is the position of this segment in the enumeration order of the
			// dictionary's keys, stored later as the critical segment.
			var currentSegmentIndex = shearBreakoutSegments.IndexOf(segments);
			// Side-edge factor capped at 1. For example, ca2 0.15 and ca1 0.2 give
			// 0.7+0.3·0.15/0.3=0.85.
			var psiSv = Math.Min(0.7 + 0.3 * ca2 / 1.5 / ca1, 1);
			// Member-thickness factor, never below 1. It rises above 1 only when 1.5·ca1 exceeds
			// the block depth Hc.
			var psiHv = Math.Max(1, Math.Sqrt(1.5 * ca1 / ctx.Hc));
			var psiEcv = Math.Min(1 / (1 + 2 * eccV / 3 / ca1), 1);
			// Load-direction factor, never below 1. Force along the normal (angle 0) gives 1, and
			// force at 90° gives 1/0.4=2.5.
			var psiAlphaV = Math.Max(Math.Sqrt(1 / (Math.Pow(Math.Cos(shearAlpha), 2) + Math.Pow(0.4 * Math.Sin(shearAlpha), 2))), 1);
			ctx.PsiRev = 1;
			// The reference area 4.5·ca1² equals a 3·ca1 by 1.5·ca1 rectangle, and the segment's
			// avcArea is divided by it.
			var avc0 = 4.5 * Math.Pow(ca1, 2);
			var coefficientAlpha = 0.1 * Math.Pow(ctx.Lf / ca1, 0.5);
			var coefficientBeta = 0.1 * Math.Pow(ctx.ConnectorDiameter / ca1, 0.2);
			var concreteCompressionStrength = GetConcreteCompressionStrength(ctx.ConcreteCubeStrength);
			// Diameter, Lf and ca1 are multiplied by 1000 and the strength divided by 1e6 before
			// the power terms, matching the scaling used in GetNrkc0.
			var vrk0 = k5 * 
			           Math.Pow(ctx.ConnectorDiameter * 1000, coefficientAlpha) *
			           Math.Pow(ctx.Lf * 1000, coefficientBeta) *
			           Math.Sqrt(concreteCompressionStrength / 1e6) *
			           Math.Pow(ca1 * 1000, 1.5);
			var vrk = vrk0 * avcArea / avc0 * psiSv * psiHv * psiEcv * psiAlphaV * ctx.PsiRev;
			var shearBreakoutResistance = vrk / ctx.GammaRcV_CHN;
			var unityCheck = criticalSegmentShearConeBreakoutForce / shearBreakoutResistance;
 
			// The comparison uses the value already in ctx as a running maximum, so only a
			// strictly higher ratio replaces the stored segment.
			if (unityCheck <= ctx.UnityCheckConcreteShearBreakOutRes)
			{
				continue;
			}
			
			ctx.Acv = avcArea;
			ctx.Acv0 = avc0;
			ctx.EccV = eccV;
			ctx.SshearBreakout = shearBreakoutSpacing;
			ctx.C1 = ca1;
			ctx.C2 = ca2;
			ctx.CaPerpMax = ca2Max;
			ctx.CaReduction = ca1Reduction;
			ctx.PsiSv = psiSv;
			ctx.PsiHv = psiHv;
			ctx.PsiEcv = psiEcv;
			ctx.AlphaV = shearAlpha;
			ctx.PsiAlphaV = psiAlphaV;
			ctx.Vrkc0 = vrk0;
			ctx.Vrkc = vrk;
			ctx.CoeffAlpha = coefficientAlpha;
			ctx.CoeffBeta = coefficientBeta;
			ctx.ConcreteShearBreakOutResistance = shearBreakoutResistance;
			ctx.UnityCheckConcreteShearBreakOutRes = unityCheck;
			ctx.CriticalAvcSegmentIndex = currentSegmentIndex;
			ctx.ListOfAvcAnchorIDs = shearBreakoutAnchorIds;
			ctx.CriticalSegmentShearConeBreakoutForce = criticalSegmentShearConeBreakoutForce;
			// The reduction flag is written only when the geometry data holds an entry for the
			// segment; otherwise the previous ctx value stays.
			var hasEntry = anchorGeom.IsCa1Reduced.TryGetValue(pair.Key, out var isCa1Reduced);
			if (hasEntry) ctx.IsCa1ReducedInAvcCalculation = isCa1Reduced;
		}
		
		// Reports the largest ratio found, or the value ctx already held if no segment exceeded
		// it.
		UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteShearBreakOutRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// Pry-out uses the default geometry (DefaultHeff, DefaultCaMin, DefaultAnc) with no
	/// eccentricity reduction, then scales the cone resistance by k8.
	/// </summary>
	public void ConcreteShearPryOutResistanceCheck()
	{
		var edgeDistanceCcrn = GetEdgeDistanceCcrn(anchorGeom.DefaultHeff);
		var psiSn = GetPsiSn(anchorGeom.DefaultCaMin, edgeDistanceCcrn);
		var psiRen = GetPsiRen(anchorGeom.DefaultHeff);
		var psiEcn = 1;
		var acn0 = GetAcn0(anchorGeom.DefaultHeff);
		var coefficientForNrkc0 = GetCoefficientForNrkc0(ctx.CrackedConcrete);
		var concreteCompressionStrength = GetConcreteCompressionStrength(ctx.ConcreteCubeStrength);
		var nrkc0Default = GetNrkc0(coefficientForNrkc0, concreteCompressionStrength, anchorGeom.DefaultHeff);
		
		ctx.NrkcDefault = nrkc0Default * anchorGeom.DefaultAnc / acn0 * psiSn * psiRen * psiEcn;
		// k8 is 1 when DefaultHeff is below 0.06 and 2 otherwise.
		ctx.CoeffK8 = anchorGeom.DefaultHeff < 0.06 ? 1.0 : 2.0;
		ctx.Vrkcp = ctx.CoeffK8 * ctx.NrkcDefault;
		ctx.ConcretePryOutfailureResistance = ctx.Vrkcp / ctx.GammaRcp_CHN;

		anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var loadCaseCriticalSegment);
		// The acting force is the integral shear of the whole grid for the load case, built from
		// its critical segment forces.
		ctx.ShearBreakOutForce = CalculatorUtil.CalculateGridIntegralShearForce(loadCaseCriticalSegment);
		ctx.UnityCheckPryOutfailureResistanceRes = ctx.ShearBreakOutForce / ctx.ConcretePryOutfailureResistance;

		UnityCheckManager.Update(ctx, ctx.UnityCheckPryOutfailureResistanceRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// Bending check for stand-off anchors. It uses the thread-reduced diameter when the shear
	/// plane lies in the thread.
	/// </summary>
	public void StandOffBendingCapacityCheck()
	{
		ctx.ElasticSectionModulus = GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ConnectorDiameterReducedByThread : ctx.ConnectorDiameter);
		ctx.Mrks0 = GenericCalculatorCHN.AnchorBendingResistanceCharacteristic(ctx.ElasticSectionModulus, ctx.ConnectorFy);
		ctx.MomentResistance = GenericCalculatorCHN.AnchorDesignResistance(ctx.Mrks0, ctx.GammaRsV_CHN);
		ctx.UnityCheckBending = ctx.BoltMomentForce / ctx.MomentResistance;

		UnityCheckManager.Update(ctx, ctx.UnityCheckBending, UnityCheckType.BendingTorsion);
	}

	/// <summary>
	/// Buckling-reduced compression resistance of a stand-off anchor. The buckling length is twice
	/// the same lever arm used in the shear lever-arm check.
	/// </summary>
	public void StandOffCompressionCapacity(bool defaultCalculation = false)
	{
		double Is = GenericCalculatorCommon.GetConnectorMomentOfInertia(ctx.ConnectorDiameterReducedByThread);
		double r = Math.Sqrt(Is / ctx.ConnectorTensileArea);
		double leverArmShear = ctx.ConnectorDiameter / 2 + fanchorGrid.BasePlateContact.Thickness + ((IWeldable)fanchorGrid.BasePlate).Thickness / 2;
		double le = 2 * leverArmShear;
		double lambda = le / r;
		// Normalised slenderness is the slenderness divided by π, times √(fy/E).
		double lambdaN = lambda / Math.PI * Math.Sqrt(ctx.ConnectorFy / ctx.ConnectorE);
		ctx.Is = Is;
		ctx.r = r;
		ctx.LeverArmShear = leverArmShear;
		ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
		ctx.BasePlateTh = ((IWeldable)fanchorGrid.BasePlate).Thickness;
		ctx.le = le;
		ctx.lambda = lambda;
		ctx.lambdaN = lambdaN;
		double alpha1 = 0.73;
		// The stability coefficients switch at a normalised slenderness of 1.05; alpha1 is used
		// only in the low-slenderness branch.
		double alpha2 = lambdaN <= 1.05 ? 0.906 : 1.216;
		double alpha3 = lambdaN <= 1.05 ? 0.595 : 0.302;
		ctx.CoefficientsAlphaForStabilityFactor_CHN = new double[] { alpha1, alpha2, alpha3 };
		
		double lambda2 = Math.Pow(lambdaN, 2);
		// At or below a normalised slenderness of 0.215 the factor is 1−0.73·λn²; for example, λn
		// 0.1 gives 0.9927. Above that it uses the closed-form root.
		double phi = lambdaN <= 0.215 ? 1 - alpha1 * lambda2 : 1 / (2 * lambda2) * (alpha2 + alpha3 * lambdaN + lambda2 - Math.Sqrt(Math.Pow(alpha2 + alpha3 * lambdaN + lambda2, 2) - 4 * lambda2));
		ctx.StandOffPhi = phi;
		// value of stand-off compression capacity
		ctx.CompressionResistance = phi * ctx.ConnectorTensileArea * ctx.ConnectorFy / ctx.GammaRsN_CHN;
		if (!defaultCalculation)
		{
			// Uses the magnitude of the axial force, so a negative value is checked as
			// compression.
			ctx.UnityCheckCompression = Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckCompression);
		}
	}

	public void StandOffShearCapacityCheck()
	{
		AnchorShearResistanceCheck();
	}

	public void StandOffTensileCapacityCheck(bool defaultCalculation = false)
	{
		BoltTensionResistanceCheck(defaultCalculation);
	}

	/// <summary>
	/// Runs the steel and concrete interaction checks and stores the larger of the two. The ratios
	/// they combine must already have been computed by the earlier checks.
	/// </summary>
	public void InteractionTensionShearCheck()
	{
		InteractionTensionShearSteelBasicCheck();
		InteractionTensionShearConcreteCheck();
		ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShearSteelBasic, ctx.InteractionTensionShearConcrete);
	}

	private void InteractionTensionShearSteelBasicCheck()
	{
		// For a mortar contact with non-zero grout, steel interaction is set to 0 and not
		// evaluated.
		if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
		{
			ctx.InteractionTensionShearSteelBasic = 0;
		}
		else
		{
			// Quadratic interaction: tension 0.6 and shear 0.5 give 0.36+0.25=0.61.
			ctx.InteractionTensionShearSteelBasic = Math.Pow(ctx.UnityCheckTension, 2) + Math.Pow(ctx.UnityCheckShearRes, 2);
		}
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteelBasic, UnityCheckType.BendingTorsion);
	}

	public void InteractionTensionShearSteelCheck()
	{
		// A positive axial force is treated as tension and any other value as compression. Either
		// axial ratio is added linearly to the bending ratio.
		ctx.InteractionTensionShearSteel = ctx.BoltTensionForce > 0 ? 
			ctx.BoltTensionForce / ctx.BoltTensionResistance + ctx.BoltMomentForce / ctx.MomentResistance : 
			Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance + ctx.BoltMomentForce / ctx.MomentResistance;
		
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel, UnityCheckType.BendingTorsion);
	}

	public void InteractionTensionShearConcreteCheck()
	{
		// Each list is reduced to its largest value after UnityCheckManager drops the entries it
		// treats as invalid.
		var unityCheckConcreteBreakOut = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(new List<double>(1)
		{
			ctx.UnityCheckConeTensionRes
		});

		var unityCheckConcreteShear = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(new List<double>(2)
		{
			ctx.UnityCheckConcreteShearBreakOutRes,
			ctx.UnityCheckPryOutfailureResistanceRes
		});
		
		// Interaction with exponent 1.5: breakout 0.6 and shear 0.5 give about 0.465+0.354=0.818.
		ctx.InteractionTensionShearConcrete =  Math.Pow(unityCheckConcreteBreakOut, 1.5) + Math.Pow(unityCheckConcreteShear, 1.5);
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete, UnityCheckType.BendingTorsion);
	}

	/// <summary>
	/// Copies the five partial factors from the code settings into ctx. Every design resistance
	/// divides by one of them.
	/// </summary>
	private void SetSafetyFactors()
	{
		ctx.GammaRsN_CHN = steelSettings.Calculation.Analysis.CodeFactors.GammaRsN;
		ctx.GammaRsV_CHN = steelSettings.Calculation.Analysis.CodeFactors.GammaRsV;
		ctx.GammaRcN_CHN = steelSettings.Calculation.Analysis.CodeFactors.GammaRcN;
		ctx.GammaRcV_CHN = steelSettings.Calculation.Analysis.CodeFactors.GammaRcV;
		ctx.GammaRcp_CHN = steelSettings.Calculation.Analysis.CodeFactors.GammaRcp;
	}

	private void SetInternalForces(BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes)
	{
		ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(anchorBoltInternalForcesShearPlanes);
		ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(anchorBoltInternalForcesShearPlanes);
		// The governing shear force is the largest force over all shear planes.
		ctx.BoltShearForce = ctx.BoltShearForces.Max();
		ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);
		ctx.BoltMomentForces = CalculatorUtil.CalculateMomentForces(anchorBoltInternalForcesShearPlanes);
	}

	/// <summary>
	/// The bending force is set only for a stand-off contact type; otherwise BoltMomentForce keeps
	/// its existing value.
	/// </summary>
	private void SetStandOffProperties()
	{
		if (fanchorGrid?.BasePlateContact?.Type == BasePlateContactType.StandOff)
		{
			ctx.BoltMomentForce = ctx.BoltMomentForces.Max();
		}
	}

	/// <summary>
	/// The anchorage calculation chosen for ctx decides which check methods run and in what order.
	/// The overall status is set after all of them.
	/// </summary>
	public void ExecuteChecks()
	{
		anchorageTypeFactory.GetAnchorageCalculation(ctx).ExecuteResistanceChecks(this);
		
		UnityCheckManager.SetCheckStatus(ctx);
	}

	private static double GetEdgeDistanceCcrn(double heff)
	{
		return 1.5 * heff;
	}

	private static double GetPsiSn(double caMin, double edgeDistanceCcrn)
	{
		return Math.Min(0.7 + 0.3 * caMin / edgeDistanceCcrn, 1);
	}

	private static double GetPsiRen(double heff)
	{
		// With heff multiplied by 1000 and divided by 200 the factor is 0.5+5·heff, so heff 0.08
		// gives 0.9 and any heff of 0.1 or more gives 1.
		return Math.Min(0.5 + heff / 200 * 1000, 1);
	}

	private static double GetNrkc0(double coefficientForNrkc0, double concreteCompressionStrength, double heff)
	{
		// The coefficient is 7 for cracked and 9.8 for uncracked concrete. For example, heff 0.1
		// gives 100^1.5=1000, and strength 30e6 gives √30.
		return coefficientForNrkc0 * Math.Sqrt(concreteCompressionStrength / 1e6) * Math.Pow(heff * 1000, 1.5);
	}

	private static double GetConcreteCompressionStrength(double compressionStrength)
	{
		// The cube strength is reduced by 5% only when the shared helper says the reduction
		// applies.
		return CalculatorUtil.UseReductionForConcreteCompressionStrengthCHN(compressionStrength)
			? compressionStrength * 0.95
			: compressionStrength;
	}

	private static double GetAcn0(double heff)
	{
		return 9 * Math.Pow(heff, 2);
	}

	private static double GetCoefficientForNrkc0(bool isCrackedConcrete)
	{
		return isCrackedConcrete ? 7 : 9.8;
	}

	#region Constructor

	/// <summary>
	/// All three arguments are required and throw ArgumentNullException when null. Initialize must
	/// run afterwards, before any check.
	/// </summary>
	public AnchorCalculatorCHN(
		AnchorCheckResDataExt ctx,
		SteelCHN steelSettings,
		IAnchorageTypeFactory anchorageTypeFactory)
	{
		ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
		ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
		ArgumentNullException.ThrowIfNull(anchorageTypeFactory, nameof(anchorageTypeFactory));

		this.ctx = ctx;
		this.steelSettings = steelSettings;
		this.anchorageTypeFactory = anchorageTypeFactory;
	}

	/// <summary>
	/// Fills ctx with the inputs for one anchor and one load case and keeps the grid, block and
	/// geometry for the checks.
	/// </summary>
	public void Initialize(
		IConnector connector,
		IOpenAnchorGrid fanchorGrid,
		KeyValuePair<int, string> loadCase,
		BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes,
		IInternalForce integralForce,
		AnchorGeometryData anchorGeometryData,
		bool areBasePlatesAnchorsOfSameType,
		IAnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates)
	{
		ctx.Anchor = true;
		ctx.Id = connector.UniqueId;
		ctx.Name = $"{ConnectionBasicConstants.AnchorLabel}{connector.UniqueId}";
		ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
		ctx.LoadCaseId = loadCase.Key;
		ctx.LoadCase = loadCase.Value;
		ctx.BasePlateContactType = CalculatorUtil.GetBasePlateContactType(fanchorGrid);
		ctx.Hemb = connector.Length;
		ctx.AnchorType = fanchorGrid.AnchorTypeData;
		ctx.AnchorWasherPlateSize = CalculatorUtil.GetAnchorWasherPlateSize(fanchorGrid);
		ctx.NumberOfShearPlanes = anchorBoltInternalForcesShearPlanes.Count;
		ctx.ConnectorFu = connector.Properties.fu;
		ctx.ConnectorFy = CalculatorUtil.GetAnchorYieldStrength(fanchorGrid, connector);
		ctx.ConnectorE = connector.Properties.E;
		// The concrete block material must implement IMatConcreteCHN; any other material throws
		// InvalidCastException.
		ctx.ConcreteCubeStrength = (fanchorGrid.ConcreteBlock.Material as IMatConcreteCHN ?? throw new InvalidCastException("Impossible to cast into IMatConcreteCHN")).FckCube;
		ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
		ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
		ctx.ConnectorDiameter = connector.Properties.Diameter;
		ctx.ConnectorDiameterReducedByThread = GenericCalculatorCommon.GetConnectorDiameterReducedByThread(connector.Properties.ConnectorTensileArea);
		ctx.BoreHoleDiameter = connector.Properties.BoreHole;
		ctx.BoltElongation = connector.Properties.Elongation;
		ctx.CrackedConcrete = steelSettings.Calculation.Analysis.ConcreteBlock.IsCrackedConcrete;
		ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
		ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
		// The interaction flags come from the inter-base-plate helper and are evaluated for this
		// specific connector.
		ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInTension(connector);
		ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInShear(connector);
		ctx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces = anchorsInteractionBetweenBasePlates.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();
		ctx.ShearPlaneThread = fanchorGrid.ShearPlaneThread;

		this.fanchorGrid = fanchorGrid;
		this.concreteBlock = fanchorGrid.ConcreteBlock;
		this.anchorGeom = anchorGeometryData;
		
		// Internal forces must be set before the stand-off properties, which read
		// BoltMomentForces. Safety factors must be in place before any check divides by them.
		SetInternalForces(anchorBoltInternalForcesShearPlanes);
		SetStandOffProperties();
		SetSafetyFactors();
		CalculatorUtil.SetShearForceTransferMethod(fanchorGrid, ctx);

		CalculatorUtil.CalculateIntegralForces(integralForce, ctx);
	}
	#endregion
}
