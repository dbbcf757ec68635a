/*
 * Runs the resistance checks for one anchor under one load case. Every input, intermediate value
 * and result is written into the shared result object ctx, and the governing unity checks are
 * raised through UnityCheckManager. The constructor stores the result object, the steel settings
 * and an anchorage factory. Initialize then fills ctx with connector, material and load data,
 * keeps the grid, plates and geometry in fields, and derives internal forces and safety factors.
 * ExecuteChecks gets an anchorage calculation from the factory, which calls back the public check
 * methods on this instance. Order matters because several checks read values that earlier checks
 * wrote into ctx.
 */
using GenericCalculators = AnalysisModelCreatorConnection.GenericCalculators;
using ArgumentNullException = System.ArgumentNullException;
using InvalidCastException = System.InvalidCastException;
using AnalysisModelCreatorConnection;
using CI.Analysis;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.Material.IND;
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;
using System;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.QuaroMex.Calculators.Anchors;

/// <summary>
/// Fields other than the three constructor arguments stay null until Initialize runs, so any check
/// that reads them needs Initialize first.
/// </summary>
public class AnchorCalculatorIS : IAnchorCalculatorIS
{
	/// <summary>
	/// Read-only reference, but its properties are both the input and the output of every check,
	/// and UnityCheckManager reads and updates them too.
	/// </summary>
	private readonly AnchorCheckResDataExt ctx;

	private readonly SteelIND steelSettings;

	private readonly IAnchorageTypeFactory anchorageTypeFactory;

	/// <summary>
	/// Cached from fanchorGrid.ConcreteBlock in Initialize; its Depth feeds the member-thickness
	/// factor of the shear breakout check.
	/// </summary>
	private IConcreteBlock concreteBlock;

	private IOpenAnchorGrid fanchorGrid;

	private AnchorGeometryData anchorGeom;

	private IConnector connector;

	private IList<IOpenConnectorGridPart> allConnectedPlates;

	/// <summary>
	/// Index-aligned with allConnectedPlates; a missing entry is treated as infinite in the bearing
	/// check, so it never governs kb.
	/// </summary>
	private IList<double> edgeDistances;

	private IList<double> interDistances;

	/// <summary>
	/// Supplies the resultant compressive normal force and the compression centre used for the
	/// lever arm in the cone breakout check.
	/// </summary>
	private ConcreteBlockStressData crtBlockStressData;

	/// <summary>
	/// With defaultCalculation true only the resistances are stored, and no unity check is written
	/// or reported. GammaMsTension_IS must already be set, which Initialize does through
	/// SetSafetyFactors.
	/// </summary>
	public void BoltTensionResistanceCheck(bool defaultCalculation = false)
	{
		ctx.Nrks = GenericCalculators.GenericCalculatorIS.AnchorTensionResistanceCharacteristic(ctx.ConnectorFu, ctx.ConnectorTensileArea);
		ctx.BoltTensionResistance = GenericCalculators.GenericCalculatorIS.AnchorDesignResistance(ctx.Nrks, ctx.GammaMsTension_IS);
		if (!defaultCalculation)
		{
			ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckTension, UnityCheckType.Tension);
		}
	}

	/// <summary>
	/// Copies the anchor-group geometry into ctx for reporting and builds Nrkc = Nrkc0 · Acn/Acn0 ·
	/// psiS · psiRe · psiEc. A psiM factor is added when the base plate is in contact, and the
	/// result is divided by GammaMc.
	/// </summary>
	public void ConeTensionBreakoutResistanceCheck()
	{
		ctx.ListOfAncAnchorIDs = anchorGeom.ListOfAncAnchorIDs;
		ctx.Heff = anchorGeom.Heff;
		ctx.IsHeffReduced = anchorGeom.HeffReduction != 0.0;
		ctx.HeffReduction = anchorGeom.HeffReduction;
		ctx.CaMin = anchorGeom.CaMin;
		ctx.CaMax = anchorGeom.CaMax;
		ctx.S_AncMax = Math.Max(anchorGeom.SxAnc, anchorGeom.SyAnc);
		ctx.FtAnc = anchorGeom.Ft;
		ctx.ResultantCompressionForce = crtBlockStressData.NormalForceResultant;
		ctx.EccNx = anchorGeom.eNx;
		ctx.EccNy = anchorGeom.eNy;
		// The reference spacing is 3·heff; for heff 0.1 and eNx 0.03 it is 0.3, so PsiEcNx = 1/(1
		// + 0.2) ≈ 0.833, and zero eccentricity gives exactly 1.
		double spacingScrn = 3.0 * anchorGeom.Heff;
		ctx.SpacingScrn = spacingScrn;
		ctx.PsiEcNx = Math.Min(1.0 / (1.0 + 2.0 * anchorGeom.eNx / spacingScrn), 1.0);
		ctx.PsiEcNy = Math.Min(1.0 / (1.0 + 2.0 * anchorGeom.eNy / spacingScrn), 1.0);
		ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;
		// ccrn is 1.5·heff; for heff 0.1 and caMin 0.075, PsiSn = 0.7 + 0.3·0.075/0.15 = 0.85.
		double edgeDistanceCcrn = GetEdgeDistanceCcrn(anchorGeom.Heff);
		ctx.EdgeDistanceCcrn = edgeDistanceCcrn;
		ctx.PsiSn = GetPsiSn(anchorGeom.CaMin, edgeDistanceCcrn);
		ctx.PsiRen = GetPsiRen(anchorGeom.Heff);
		// Acn0 = 9·heff² is the square of side 3·heff, matching spacingScrn; Acn is the real
		// projected area from the geometry data.
		ctx.Acn0 = GetAcn0(anchorGeom.Heff);
		ctx.Acn = anchorGeom.Anc;
		double coefficientForNrkc = GenericCalculators.GenericCalculatorIS.GetCoefficientForNrkc0(ctx.CrackedConcrete);
		ctx.Nrkc0 = GetNrkc0(coefficientForNrkc, ctx.ConcreteCubeStrength, anchorGeom.Heff);
		ctx.Nrkc = ctx.Nrkc0 * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn;
		// psiM is only applied when the contact type is not a gap. Because of the Max with 1 it
		// can only raise Nrkc. For example, lever arm 0.05 with heff 0.1 gives 1.5, while a lever
		// arm of 0.15 gives 1.
		if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
		{
			ctx.LeverArm = CalculatorUtil.GetDistanceBetweenAnchorsTensileCenterAndConcreteCompressionCenter(fanchorGrid, crtBlockStressData, anchorGeom);
			ctx.PsiMN = ((!GenericCalculators.GenericCalculatorIS.ShouldBeFactorPsiMNConsideredAsOne(ctx.CaMin, ctx.Heff, ctx.ResultantCompressionForce, ctx.FtAnc, ctx.LeverArm)) ? Math.Max(2.0 - ctx.LeverArm / ctx.Heff, 1.0) : 1.0);
			ctx.Nrkc *= ctx.PsiMN;
		}
		ctx.ConeBreakoutResistance = ctx.Nrkc / ctx.GammaMc_IS;
		// Uses FtAnc, the tension of the whole anchor group taken from the geometry data, not the
		// single-bolt force.
		ctx.UnityCheckConeTensionRes = ctx.FtAnc / ctx.ConeBreakoutResistance;
		UnityCheckManager.Update(ctx, ctx.UnityCheckConeTensionRes, UnityCheckType.Tension);
	}

	public void ConcretePullOutResistanceCheck()
	{
	}

	public void ConcreteSideFaceBlowOutResistanceCheck()
	{
	}

	/// <summary>
	/// k is fixed at 1. Both this check and the lever-arm variant write UnityCheckShearRes, so
	/// whichever runs last leaves its value for the interaction check.
	/// </summary>
	public void AnchorShearResistanceCheck()
	{
		double k = 1.0;
		ctx.Vrks0 = GenericCalculators.GenericCalculatorIS.AnchorShearStrengthCharacteristic(ctx.ConnectorTensileArea, ctx.ConnectorFu);
		ctx.Vrks = GenericCalculators.GenericCalculatorIS.AnchorShearResistanceCharacteristic(k, ctx.Vrks0);
		ctx.BoltShearResistanceAnchor = GenericCalculators.GenericCalculatorIS.AnchorDesignResistance(ctx.Vrks, ctx.GammaMsShear_IS);
		ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;
		UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// The shear resistance comes from bending of the anchor across the stand-off: Mrks0 =
	/// 1.2·W·fu, reduced by tension utilisation, then Vrks = alphaM·Mrks / lever arm.
	/// </summary>
	public void AnchorShearResistanceCheckLeverArm()
	{
		ctx.AlphaM = 2.0;
		ctx.ElasticSectionModulus = GenericCalculators.GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ConnectorDiameterReducedByThread : ctx.ConnectorDiameter);
		ctx.Mrks0 = 1.2 * ctx.ElasticSectionModulus * ctx.ConnectorFu;
		// A zero resistance means the tension check has not run yet; running it prevents a
		// division by zero below, and it also writes UnityCheckTension.
		if (ctx.BoltTensionResistance == 0.0)
		{
			BoltTensionResistanceCheck();
		}
		// Linear reduction by tension use; N/NRd = 0.4 leaves 0.6·Mrks0. The Max keeps the moment
		// at zero once the force exceeds the resistance.
		ctx.Mrks = Math.Max(ctx.Mrks0 * (1.0 - ctx.BoltTensionForce / ctx.BoltTensionResistance), 0.0);
		ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
		ctx.BasePlateTh = fanchorGrid.BasePlate.Thickness;
		// Half the diameter plus the grout plus half the plate; d 0.02, grout 0.03 and plate 0.02
		// give 0.01 + 0.03 + 0.01 = 0.05.
		ctx.LeverArmShear = 0.5 * ctx.ConnectorDiameter + ctx.GroutTh + ctx.BasePlateTh / 2.0;
		ctx.Vrks = ctx.AlphaM * ctx.Mrks / ctx.LeverArmShear;
		ctx.BoltShearResistanceAnchorLeverArm = ctx.Vrks / ctx.GammaMsShear_IS;
		ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchorLeverArm;
		UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.Shear);
	}

	/// <summary>
	/// Evaluates each critical edge segment for this load case and keeps only the segment with the
	/// highest unity check, storing all of its intermediates in ctx. The strict greater-than
	/// comparison keeps the first of equal results.
	/// </summary>
	public void ConcreteShearBreakOutResistanceCheck()
	{
		double coefficientForVrkc = GenericCalculators.GenericCalculatorIS.GetCoefficientForVrkc0(ctx.CrackedConcrete);
		// Lf is the embedment capped at 20 diameters; for d 0.02 and Hemb 0.5 it becomes 0.4.
		ctx.Lf = Math.Min(ctx.Hemb, 20.0 * ctx.ConnectorDiameter);
		ctx.Hc = concreteBlock.Depth;
		anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out IDictionary<ISegment3D, double> criticalSegmentForces);
		// Either lookup may leave its output null when the load case is absent; the too-distant
		// list is null-checked before use.
		anchorGeom.IsLoadCaseGridTooDistantFromSegment.TryGetValue(ctx.LoadCaseId, out IList<ISegment3D> tooDistantSegments);
		anchorGeom.AvcAreas.TryGetValue(ctx.LoadCaseId, out IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>> avcAreas);
		Vector3D crtBlockNormVec = CalculatorUtil.GetCrtBlockNormVec(concreteBlock);
		foreach (KeyValuePair<ISegment3D, double> segmentForce in criticalSegmentForces)
		{
			// Segments with no force, or whose grid lies too far from the segment for this load
			// case, are not checked.
			if (segmentForce.Value == 0.0 || (tooDistantSegments != null && tooDistantSegments.Contains(segmentForce.Key)))
			{
				continue;
			}
			// A segment with no anchor list for this connector does not involve it and is skipped.
			IList<int> avcAnchorIds = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.ListOfAvcAnchorIDs, segmentForce.Key, ctx.Id);
			if (avcAnchorIds == null)
			{
				continue;
			}
			ShearBreakoutAreaSegmentAnchorGroup anchorGroup = CalculatorUtil.GetSegmentDictionaryValue(avcAreas, segmentForce.Key, ctx.Id);
			double avcArea = anchorGroup.AvcArea;
			double caNorm = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaNorm, segmentForce.Key);
			double caReduction = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaReductionsPerLoadCase, segmentForce.Key, ctx.LoadCaseId);
			// The edge distance is reduced in place. If it falls below zero, the check is marked
			// failed with a NaN resistance and the method returns at once, so later segments and
			// the unity-check update are skipped.
			if ((caNorm -= caReduction) < 0.0)
			{
				ctx.ConcreteConeCheckInShearFailed = true;
				ctx.ConcreteShearBreakOutResistance = double.NaN;
				return;
			}
			double caPerp = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerp, segmentForce.Key);
			double caPerpMax = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerpMax, segmentForce.Key);
			double eccentricity = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.GridLoadCaseIntegralForceEccentricities, segmentForce.Key, ctx.LoadCaseId);
			Vector3D shearBreakOutForce = CalculatorUtil.ExtractShearBreakOutForce(anchorGroup, segmentForce.Key, ctx.LoadCaseId, avcAnchorIds);
			double magnitude = shearBreakOutForce.Magnitude;
			double alphaV = CalculatorUtil.CalculateShearBreakoutAlphaV(shearBreakOutForce, segmentForce.Key, crtBlockNormVec);
			double spacing = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.Spacings, segmentForce.Key);
			// Position of the segment in the dictionary key order, kept only for reporting.
			int criticalAvcSegmentIndex = criticalSegmentForces.Keys.ToList().IndexOf(segmentForce.Key);
			// Edge factor with 1.5·c1 as reference; c1 0.2 and c2 0.15 give 0.7 + 0.3·0.5 = 0.85.
			double psiSv = Math.Min(0.7 + 0.3 * caPerp / 1.5 / caNorm, 1.0);
			// Thickness factor, never below 1; c1 0.2 on a 0.2 deep block gives √1.5 ≈ 1.22.
			double psiHv = Math.Max(1.0, Math.Sqrt(1.5 * caNorm / ctx.Hc));
			double psiEcv = Math.Min(1.0 / (1.0 + 2.0 * eccentricity / 3.0 / caNorm), 1.0);
			// Load-angle factor: a load normal to the edge (alphaV 0) gives 1, and a load parallel
			// to it (90°) gives √(1/0.25) = 2.
			double psiAlphaV = Math.Max(Math.Sqrt(1.0 / (Math.Pow(Math.Cos(alphaV), 2.0) + Math.Pow(0.5 * Math.Sin(alphaV), 2.0))), 1.0);
			ctx.PsiRev = 1.0;
			// Reference area 1.5·c1 by 3·c1; c1 0.2 gives 0.18.
			double acv0 = 4.5 * Math.Pow(caNorm, 2.0);
			double coeffAlpha = 0.1 * Math.Pow(ctx.Lf / caNorm, 0.5);
			double coeffBeta = 0.1 * Math.Pow(ctx.ConnectorDiameter / caNorm, 0.2);
			// As in GetNrkc0, lengths are scaled by 1000 and the strength divided by 10^6 before
			// entering the empirical formula.
			double vrkc0 = coefficientForVrkc * Math.Pow(ctx.ConnectorDiameter * 1000.0, coeffAlpha) * Math.Pow(ctx.Lf * 1000.0, coeffBeta) * Math.Sqrt(ctx.ConcreteCubeStrength / 1000000.0) * Math.Pow(caNorm * 1000.0, 1.5);
			double vrkc = vrkc0 * avcArea / acv0 * psiSv * psiHv * psiEcv * psiAlphaV * ctx.PsiRev;
			double resistance = vrkc / ctx.GammaC_IS;
			double unityCheck = magnitude / resistance;
			// Written as a negated comparison so that a NaN unity check is also skipped.
			if (!(unityCheck > ctx.UnityCheckConcreteShearBreakOutRes))
			{
				continue;
			}
			ctx.Acv = avcArea;
			ctx.Acv0 = acv0;
			ctx.EccV = eccentricity;
			ctx.SshearBreakout = spacing;
			ctx.C1 = caNorm;
			ctx.C2 = caPerp;
			ctx.CaPerpMax = caPerpMax;
			ctx.CaReduction = caReduction;
			ctx.PsiSv = psiSv;
			ctx.PsiHv = psiHv;
			ctx.PsiEcv = psiEcv;
			ctx.AlphaV = alphaV;
			ctx.PsiAlphaV = psiAlphaV;
			ctx.Vrkc0 = vrkc0;
			ctx.Vrkc = vrkc;
			ctx.CoeffAlpha = coeffAlpha;
			ctx.CoeffBeta = coeffBeta;
			ctx.ConcreteShearBreakOutResistance = resistance;
			ctx.UnityCheckConcreteShearBreakOutRes = unityCheck;
			ctx.CriticalAvcSegmentIndex = criticalAvcSegmentIndex;
			ctx.ListOfAvcAnchorIDs = avcAnchorIds;
			ctx.CriticalSegmentShearConeBreakoutForce = magnitude;
			// The reduced-edge flag is only copied when this segment has an entry; otherwise ctx
			// keeps its earlier value.
			if (anchorGeom.IsCa1Reduced.TryGetValue(segmentForce.Key, out var isCa1Reduced))
			{
				ctx.IsCa1ReducedInAvcCalculation = isCa1Reduced;
			}
		}
		// Runs even when no segment was evaluated, reporting whatever value ctx already held.
		UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteShearBreakOutRes, UnityCheckType.Shear);
	}

	public void ConcreteShearPryOutResistanceCheck()
	{
	}

	/// <summary>
	/// For each connected plate, bearing capacity is 2.5·kb·d·t·fu. The plate with the lowest
	/// capacity-to-force ratio is stored. This check does not update UnityCheckManager itself.
	/// </summary>
	public void AnchorBearingResistanceCheck()
	{
		double minRatio = double.MaxValue;
		for (int i = 0; i < allConnectedPlates.Count; i++)
		{
			// A non-steel plate keeps fu 0. The fu ratio term then becomes infinite and drops out
			// of Min, and the capacity becomes 0.
			double plateFu = 0.0;
			IOpenPlate plate = allConnectedPlates[i].Plate;
			if (plate.Material is IMatSteel matSteel)
			{
				plateFu = matSteel.fu;
			}
			double edgeDistance = CalculatorUtil.GetListValueSafe(edgeDistances, i, double.PositiveInfinity);
			double interDistance = CalculatorUtil.GetListValueSafe(interDistances, i, double.PositiveInfinity);
			// Example: edge 0.06, spacing 0.08, bore 0.022 and fu ratio 2 give terms 0.909, 0.962,
			// 2 and 1, so kb = 0.909.
			double kb = new double[4]
			{
				edgeDistance / 3.0 / ctx.BoreHoleDiameter,
				interDistance / 3.0 / ctx.BoreHoleDiameter - 0.25,
				ctx.ConnectorFu / plateFu,
				1.0
			}.Min();
			double bearingCapacity = 2.5 * kb * ctx.ConnectorDiameter * plate.Thickness * plateFu;
			double bearingResistanceReductionFactor = UtilIS.GetBearingResistanceReductionFactor(connector, plate);
			// BoltBearForces must be index-aligned with the plates. A zero force with positive
			// capacity gives an infinite ratio, which never beats MaxValue, so that plate is not
			// chosen.
			if (bearingCapacity / ctx.BoltBearForces[i] < minRatio)
			{
				minRatio = bearingCapacity / ctx.BoltBearForces[i];
				ctx.Vnpb_IS = bearingCapacity;
				// Vnpb_IS keeps the unfactored capacity; BearingResistance divides by GammaMb and
				// applies the hole reduction factor.
				ctx.BearingResistance = bearingCapacity / ctx.GammaMb_IS * bearingResistanceReductionFactor;
				ctx.BoltMinEdgeDist = edgeDistance;
				ctx.BoltMinInterDist = interDistance;
				ctx.kb_IS = kb;
				ctx.BoltBearingForce = ctx.BoltBearForces[i];
				ctx.CriticalPlateThickness = plate.Thickness;
				ctx.CriticalPlateBearingStrength = plateFu;
				ctx.BoltHoleBearResRedFactor = bearingResistanceReductionFactor;
			}
		}
	}

	/// <summary>
	/// BoltMomentForce is only filled by SetStandOffProperties for mortar contact; otherwise its
	/// prior value is used.
	/// </summary>
	public void StandOffBendingCapacityCheck()
	{
		ctx.ElasticSectionModulus = GenericCalculators.GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ConnectorDiameterReducedByThread : ctx.ConnectorDiameter);
		ctx.Mrks0 = GenericCalculators.GenericCalculatorIS.AnchorBendingResistanceCharacteristic(ctx.ElasticSectionModulus, ctx.ConnectorFu);
		ctx.MomentResistance = GenericCalculators.GenericCalculatorIS.AnchorDesignResistance(ctx.Mrks0, ctx.GammaMsShear_IS);
		ctx.UnityCheckBending = ctx.BoltMomentForce / ctx.MomentResistance;
		UnityCheckManager.Update(ctx, ctx.UnityCheckBending, UnityCheckType.Bending);
	}

	/// <summary>
	/// Buckling check of the anchor's free stand-off length. The effective length is twice the
	/// grout-plus-plate lever arm, giving an Euler stress, then a reduction factor chi with
	/// imperfection 0.49.
	/// </summary>
	public void StandOffCompressionCapacity(bool defaultCalculation = false)
	{
		// Inertia uses the thread-reduced diameter, while the radius of gyration divides by the
		// tensile area.
		double connectorMomentOfInertia = GenericCalculators.GenericCalculatorCommon.GetConnectorMomentOfInertia(ctx.ConnectorDiameterReducedByThread);
		double radiusOfGyration = Math.Sqrt(connectorMomentOfInertia / ctx.ConnectorTensileArea);
		double leverArmShear = ctx.ConnectorDiameter / 2.0 + fanchorGrid.BasePlateContact.Thickness + fanchorGrid.BasePlate.Thickness / 2.0;
		ctx.Is = connectorMomentOfInertia;
		ctx.r = radiusOfGyration;
		ctx.LeverArmShear = leverArmShear;
		ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
		ctx.BasePlateTh = fanchorGrid.BasePlate.Thickness;
		double effectiveLength = 2.0 * leverArmShear;
		ctx.le = effectiveLength;
		double bucklingStress = Math.Pow(Math.PI, 2.0) * ctx.ConnectorE / Math.Pow(effectiveLength / radiusOfGyration, 2.0);
		ctx.StandOffBucklingStress = bucklingStress;
		double lambda = Math.Sqrt(ctx.ConnectorFy / bucklingStress);
		ctx.StandOffLambda = lambda;
		double standOffAlpha = 0.49;
		ctx.StandOffAlpha = standOffAlpha;
		double phi = 0.5 * (1.0 + standOffAlpha * (lambda - 0.2) + Math.Pow(lambda, 2.0));
		ctx.StandOffPhi = phi;
		// For lambda 1: phi = 0.5·(1 + 0.49·0.8 + 1) = 1.196 and chi = 1/(1.196 + √0.430) ≈ 0.540.
		// The Min caps chi at 1 for stocky anchors.
		double chi = Math.Min(1.0, 1.0 / (phi + Math.Pow(Math.Pow(phi, 2.0) - Math.Pow(lambda, 2.0), 0.5)));
		ctx.StandOffChi = chi;
		// The reduced stress is built from fu, not fy, and divided by the tension safety factor.
		double compressiveStress = chi * ctx.ConnectorFu / ctx.GammaMsTension_IS;
		ctx.StandOffCompressiveStress = compressiveStress;
		ctx.CompressionResistance = compressiveStress * ctx.ConnectorTensileArea;
		if (!defaultCalculation)
		{
			// Compression is carried as a negative tension force, hence the absolute value; it is
			// reported under the bending category.
			ctx.UnityCheckCompression = Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance;
			UnityCheckManager.Update(ctx, ctx.UnityCheckCompression, UnityCheckType.Bending);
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
	/// The steel-with-bending interaction is not part of this maximum; only the basic steel and the
	/// concrete interactions are.
	/// </summary>
	public void InteractionTensionShearCheck()
	{
		InteractionTensionShearSteelBasicCheck();
		InteractionTensionShearConcreteCheck();
		ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShearSteelBasic, ctx.InteractionTensionShearConcrete);
	}

	private void InteractionTensionShearSteelBasicCheck()
	{
		// For mortar contact with grout thickness above zero, the quadratic steel interaction is
		// reported as 0.
		if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
		{
			ctx.InteractionTensionShearSteelBasic = 0.0;
		}
		else
		{
			// Quadratic sum; tension 0.6 and shear 0.6 give 0.36 + 0.36 = 0.72.
			ctx.InteractionTensionShearSteelBasic = Math.Pow(ctx.UnityCheckTension, 2.0) + Math.Pow(ctx.UnityCheckShearRes, 2.0);
		}
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteelBasic, UnityCheckType.Bending);
	}

	public void InteractionTensionShearSteelCheck()
	{
		// Needs MomentResistance and either BoltTensionResistance or CompressionResistance from
		// the stand-off checks. A positive force uses the tension resistance, a zero or negative
		// one the compression resistance.
		ctx.InteractionTensionShearSteel = ((ctx.BoltTensionForce > 0.0) ? (ctx.BoltTensionForce / ctx.BoltTensionResistance + ctx.BoltMomentForce / ctx.MomentResistance) : (Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance + ctx.BoltMomentForce / ctx.MomentResistance));
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel, UnityCheckType.Bending);
	}

	public void InteractionTensionShearConcreteCheck()
	{
		// Each value is filtered through the invalid-value removal, which covers the NaN left by a
		// failed shear breakout check.
		double coneTensionUnityCheck = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(new List<double>(1) { ctx.UnityCheckConeTensionRes });
		double shearBreakOutUnityCheck = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(new List<double>(1) { ctx.UnityCheckConcreteShearBreakOutRes });
		// Exponent 1.5; 0.6 and 0.6 give 0.465 + 0.465 ≈ 0.93.
		ctx.InteractionTensionShearConcrete = Math.Pow(coneTensionUnityCheck, 1.5) + Math.Pow(shearBreakOutUnityCheck, 1.5);
		UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete, UnityCheckType.Bending);
	}

	/// <summary>
	/// GammaMc_IS is the product of the concrete and installation factors. The anchor factors
	/// depend on fy and fu, so ConnectorFy and ConnectorFu must be set first.
	/// </summary>
	private void SetSafetyFactors()
	{
		ctx.GammaMb_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaMb;
		ctx.GammaC_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaC;
		ctx.GammaInst_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaInst;
		ctx.GammaMc_IS = ctx.GammaC_IS * ctx.GammaInst_IS;
		ctx.GammaMsTension_IS = GenericCalculators.GenericCalculatorIS.PartialSafetyFactorForAnchorTensionResistance(ctx.ConnectorFy, ctx.ConnectorFu);
		ctx.GammaMsShear_IS = GenericCalculators.GenericCalculatorIS.PartialSafetyFactorForAnchorShearResistance(ctx.ConnectorFy, ctx.ConnectorFu);
	}

	private void SetInternalForces(BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes)
	{
		ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(anchorBoltInternalForcesShearPlanes);
		ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(anchorBoltInternalForcesShearPlanes);
		// The governing shear is the largest over all shear planes; LINQ Max throws if the list is
		// empty.
		ctx.BoltShearForce = ctx.BoltShearForces.Max();
		ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);
		ctx.BoltMomentForces = CalculatorUtil.CalculateMomentForces(anchorBoltInternalForcesShearPlanes);
	}

	/// <summary>
	/// The null-conditional chain means a missing grid or contact leaves BoltMomentForce unchanged,
	/// as does any non-mortar contact.
	/// </summary>
	private void SetStandOffProperties()
	{
		if (fanchorGrid?.BasePlateContact?.Type == BasePlateContactType.Mortar)
		{
			ctx.BoltMomentForce = ctx.BoltMomentForces.Max();
		}
	}

	/// <summary>
	/// The factory chooses the calculation from the contents of ctx, and that calculation decides
	/// which check methods of this instance run; the status is set only after all of them.
	/// </summary>
	public void ExecuteChecks()
	{
		IAnchorageCalculation anchorageCalculation = anchorageTypeFactory.GetAnchorageCalculation(ctx);
		anchorageCalculation.ExecuteResistanceChecks(this);
		UnityCheckManager.SetCheckStatus(ctx);
	}

	/// <summary>
	/// heff 0.1 gives 0.15.
	/// </summary>
	private static double GetEdgeDistanceCcrn(double heff)
	{
		return 1.5 * heff;
	}

	private static double GetPsiSn(double caMin, double edgeDistanceCcrn)
	{
		return Math.Min(0.7 + 0.3 * caMin / edgeDistanceCcrn, 1.0);
	}

	private static double GetPsiRen(double heff)
	{
		// The argument is the effective depth, and the expression reads as heff / 200 mm with heff in metres,
		// so 0.5 + heff / 0.2. For example, 0.05 m gives 0.75. From 0.1 m upward the factor is
		// capped at 1.0.
		return Math.Min(0.5 + heff / 200.0 * 1000.0, 1.0);
	}

	/// <summary>
	/// Strength divided by 10^6 and heff scaled by 1000, so pascals and metres become the units of
	/// the empirical formula.
	/// </summary>
	private static double GetNrkc0(double coefficientForNrkc0, double concreteCompressionStrength, double heff)
	{
		return coefficientForNrkc0 * Math.Sqrt(concreteCompressionStrength / 1000000.0) * Math.Pow(heff * 1000.0, 1.5);
	}

	/// <summary>
	/// heff 0.1 gives 0.09.
	/// </summary>
	private static double GetAcn0(double heff)
	{
		return 9.0 * Math.Pow(heff, 2.0);
	}

	public AnchorCalculatorIS(AnchorCheckResDataExt ctx, SteelIND steelSettings, IAnchorageTypeFactory anchorageTypeFactory)
	{
		if (ctx == null)
		{
			throw new ArgumentNullException("ctx");
		}
		if (steelSettings == null)
		{
			throw new ArgumentNullException("steelSettings");
		}
		if (anchorageTypeFactory == null)
		{
			throw new ArgumentNullException("anchorageTypeFactory");
		}
		this.ctx = ctx;
		this.steelSettings = steelSettings;
		this.anchorageTypeFactory = anchorageTypeFactory;
	}

	/// <summary>
	/// Copies the data into ctx before the helper calls, because SetSafetyFactors reads ConnectorFy
	/// and ConnectorFu and SetStandOffProperties reads the moment forces from SetInternalForces.
	/// </summary>
	public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> allConnectedPlates, IList<double> edgeDistances, IList<double> interDistances, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes, IOpenAnchorGrid fanchorGrid, IInternalForce integralForce, AnchorGeometryData anchorGeometryData, ConcreteBlockStressData crtBlockStressData, bool areBasePlatesAnchorsOfSameType, IAnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates)
	{
		ctx.Anchor = true;
		ctx.Id = connector.UniqueId;
		ctx.Name = ConnectionBasicConstants.AnchorLabel + connector.UniqueId;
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
		// Throws unless the block material is the IND concrete type, whose Fck is used as the
		// strength.
		ctx.ConcreteCubeStrength = ((fanchorGrid.ConcreteBlock.Material is IMatConcreteIND matConcreteIND) ? matConcreteIND.Fck : throw new InvalidCastException("Impossible to cast into IMatConcreteIND"));
		ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
		ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
		ctx.ConnectorDiameter = connector.Properties.Diameter;
		// Derived from the tensile area; used for the section modulus when the shear plane lies in
		// the thread, and for the stand-off inertia.
		ctx.ConnectorDiameterReducedByThread = GenericCalculators.GenericCalculatorCommon.GetConnectorDiameterReducedByThread(connector.Properties.ConnectorTensileArea);
		ctx.BoreHoleDiameter = connector.Properties.BoreHole;
		ctx.BoltElongation = connector.Properties.Elongation;
		ctx.CrackedConcrete = steelSettings.Calculation.Analysis.ConcreteBlock.IsCrackedConcrete;
		ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
		ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
		ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInTension(connector);
		ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInShear(connector);
		ctx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces = anchorsInteractionBetweenBasePlates.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();
		ctx.ShearPlaneThread = fanchorGrid.ShearPlaneThread;
		this.fanchorGrid = fanchorGrid;
		this.connector = connector;
		this.allConnectedPlates = allConnectedPlates;
		this.edgeDistances = edgeDistances;
		this.interDistances = interDistances;
		this.crtBlockStressData = crtBlockStressData;
		concreteBlock = fanchorGrid.ConcreteBlock;
		anchorGeom = anchorGeometryData;
		SetInternalForces(anchorBoltInternalForcesShearPlanes);
		SetStandOffProperties();
		SetSafetyFactors();
		CalculatorUtil.SetShearForceTransferMethod(fanchorGrid, ctx);
		CalculatorUtil.CalculateIntegralForces(integralForce, ctx);
	}
}
