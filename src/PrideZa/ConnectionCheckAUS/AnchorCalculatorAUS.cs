/*
 * Computes the steel and concrete resistance checks of a single anchor for one load case. It
 * records every input, intermediate factor, resistance and unity check in the shared result object
 * given to the constructor. Initialize must run first: it copies connector, grid, material and
 * setting values into that object, splits the anchor's internal forces, derives washer and
 * stand-off geometry, and sets the capacity factors and concrete coefficients that the checks
 * read. Each check computes a resistance, divides the governing force by it and passes the ratio
 * to UnityCheckManager.Update. ExecuteChecks lets the anchorage calculation chosen by the factory
 * decide which checks run on this instance; the interaction checks read unity checks stored by the
 * individual checks.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using AnalysisModelCreatorConnection;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Analysis;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using PrideZa.ConnectionCheckAUS.Utility;

namespace PrideZa.ConnectionCheckAUS;

public class AnchorCalculatorAUS : IAnchorCalculatorAUS
{
    /// <summary>
    /// Result record shared by every method: all inputs, factors, resistances and unity checks are
    /// written into it, and later checks read back what earlier ones stored.
    /// </summary>
    private readonly AnchorCheckResDataExt ctx;

    private readonly SteelAUS steelSettings;

    /// <summary>
    /// Picks, based on the result record, the anchorage calculation that decides which check
    /// methods ExecuteChecks calls on this instance.
    /// </summary>
    private readonly IAnchorageTypeFactory anchorageTypeFactory;

    private IConnector connector;

    private IConcreteBlock concreteBlock { get; set; }

    private AnchorType anchorType { get; set; }

    private IInternalForce integralForce { get; set; }

    private IOpenAnchorGrid fanchorGrid { get; set; }

    private AnchorGeometryData anchorGeom { get; set; }

    private ConcreteBlockStressData crtBlockStressData { get; set; }

    /// <summary>
    /// Switches the concrete coefficients set in GetFactors between their cracked and uncracked
    /// values.
    /// </summary>
    private bool IsCrackedConcrete => steelSettings.Calculation.Analysis.ConcreteBlock.CrackedConcrete;

    /// <summary>
    /// Plates the anchor passes through; entries match edgeDistances and the bearing forces by
    /// index.
    /// </summary>
    private IList<IOpenConnectorGridPart> allConnectedPlates { get; set; }

    /// <summary>
    /// Edge distance for each connected plate, indexed like allConnectedPlates; the bearing check
    /// skips any plate whose entry is zero.
    /// </summary>
    private IList<double> edgeDistances { get; set; }

    /// <summary>
    /// Only stores its dependencies; nothing is calculated until Initialize is called.
    /// </summary>
    public AnchorCalculatorAUS(AnchorCheckResDataExt ctx, SteelAUS steelSettings, IAnchorageTypeFactory anchorageTypeFactory)
    {
        ArgumentNullException.ThrowIfNull(ctx, "ctx");
        ArgumentNullException.ThrowIfNull(steelSettings, "steelSettings");
        ArgumentNullException.ThrowIfNull(anchorageTypeFactory, "anchorageTypeFactory");
        this.ctx = ctx;
        this.steelSettings = steelSettings;
        this.anchorageTypeFactory = anchorageTypeFactory;
    }

    /// <summary>
    /// Fills the result record for this connector and load case; it must precede every check,
    /// because each check reads the values and factors set here.
    /// </summary>
    public void Initialize(IConnector connector, IOpenAnchorGrid fanchorGrid, IList<IOpenConnectorGridPart> allConnectedPlates, IList<double> edgeDistances, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes, IInternalForce integralForce, AnchorGeometryData anchorGeometryData, bool areBasePlatesAnchorsOfSameType, ConcreteBlockStressData crtBlockStressData, IAnchorsInteractionBetweenBasePlates anchorsInteractionBetweenBasePlates)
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
        ctx.Fuf = connector.Properties.fu;
        ctx.Fyf = CalculatorUtil.GetAnchorYieldStrength(fanchorGrid, connector);
        ctx.Fc = fanchorGrid.ConcreteBlock.Material.Fc;
        ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
        ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
        // The core area is derived from the tensile area; the shear check uses it when the shear
        // plane passes through the thread.
        ctx.ConnectorCoreArea = AUSUtil.GetConnectorCoreArea(connector.Properties.ConnectorTensileArea);
        ctx.ConnectorDiameter = connector.Properties.Diameter;
        ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
        ctx.AnchorTensileCalculationAUS = steelSettings.Calculation.Analysis.ConcreteBlock.AnchorTensileCalculation;
        ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
        ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInTension(connector);
        ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = anchorsInteractionBetweenBasePlates.IsAnchorInteractingInShear(connector);
        ctx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces = anchorsInteractionBetweenBasePlates.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();
        ctx.ShearPlaneThread = fanchorGrid.ShearPlaneThread;
        this.connector = connector;
        this.allConnectedPlates = allConnectedPlates;
        this.edgeDistances = edgeDistances;
        this.integralForce = integralForce;
        this.fanchorGrid = fanchorGrid;
        concreteBlock = fanchorGrid.ConcreteBlock;
        anchorGeom = anchorGeometryData;
        // Runs after the anchor type, washer size and diameter are stored, since the washer area
        // is computed from all three.
        SetWasherPlatesProperties();
        ExtractTensionShearForces(anchorBoltInternalForcesShearPlanes);
        // Must follow ExtractTensionShearForces, because the stand-off bending moment uses the
        // largest shear force stored there.
        SetStandOffProperties();
        this.crtBlockStressData = crtBlockStressData;
        // Needs Fyf, Fuf and the anchor type already stored to choose the capacity factors and
        // coefficients.
        GetFactors();
        CalculatorUtil.SetShearForceTransferMethod(fanchorGrid, ctx);
        CalculatorUtil.CalculateIntegralForces(integralForce, ctx);
    }

    public void BoltTensionResistanceCheck(bool defaultCalculation = false)
    {
        // The factor depends on the chosen tensile calculation mode and on the yield and ultimate
        // strengths; the resistance then combines it with the tensile area and ultimate strength.
        double bpm = CodeBridgeAUS.GetFactorForAnchorTensileResistance(ctx.AnchorTensileCalculationAUS, ctx.Fyf, ctx.Fuf, steelSettings);
        ctx.BoltTensionResistance = CodeBridgeAUS.GetAnchorTensileResistance(bpm, ctx.ConnectorTensileArea, ctx.Fuf);
        // With defaultCalculation set, only the resistance is stored and no unity check is
        // reported.
        if (!defaultCalculation)
        {
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckTension, UnityCheckType.Strength);
        }
    }

    public void ConeTensionBreakoutResistanceCheck()
    {
        ctx.ListOfAncAnchorIDs = anchorGeom.ListOfAncAnchorIDs;
        ctx.Heff = anchorGeom.Heff;
        // A zero reduction means the effective embedment depth was not reduced.
        ctx.IsHeffReduced = anchorGeom.HeffReduction != 0.0;
        ctx.HeffReduction = anchorGeom.HeffReduction;
        ctx.CaMin = anchorGeom.CaMin;
        ctx.CaMax = anchorGeom.CaMax;
        ctx.S_AncMax = Math.Max(anchorGeom.SxAnc, anchorGeom.SyAnc);
        ctx.FtAnc = anchorGeom.Ft;
        if (ctx.Heff < 0.0)
        {
            ctx.ConeBreakoutResistance = double.NaN;
        }

        // Eccentricity factor per axis: eNx = 0.03 with Heff = 0.2 gives 1 / (1 + 0.06 / 0.6) ≈
        // 0.909, and zero eccentricity gives 1.
        ctx.PsiEcNx = 1.0 / (1.0 + 2.0 * anchorGeom.eNx / 3.0 / ctx.Heff);
        ctx.PsiEcNy = 1.0 / (1.0 + 2.0 * anchorGeom.eNy / 3.0 / ctx.Heff);
        ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;
        ctx.EccNx = anchorGeom.eNx;
        ctx.EccNy = anchorGeom.eNy;
        ctx.EccN = Math.Sqrt(Math.Pow(ctx.EccNx, 2.0) + Math.Pow(ctx.EccNy, 2.0));
        // Edge factor capped at 1: CaMin = 0.15 with Heff = 0.2 gives 0.7 + 0.3 · 0.15 / 0.3 =
        // 0.85; an edge at 1.5 Heff or farther gives 1.
        ctx.PsiSn = Math.Min(0.7 + 0.3 * ctx.CaMin / 1.5 / ctx.Heff, 1.0);
        // Heff / 200 · 1000 equals five times Heff, so Heff = 0.06 gives 0.8, and any Heff of 0.1
        // or more reaches the cap of 1.
        ctx.PsiRen = Math.Min(0.5 + ctx.Heff / 200.0 * 1000.0, 1.0);
        // Reference area of a single cone, 9 Heff²: Heff = 0.2 gives 0.36, which the actual
        // projected area Acn is divided by below.
        ctx.Acn0 = 9.0 * Math.Pow(ctx.Heff, 2.0);
        ctx.Acn = anchorGeom.Anc;
        // Fc is divided by 1e6 and Heff is multiplied by 1e3 before the 1.5 power, so both enter
        // the coefficient formula in scaled magnitudes.
        ctx.Nrkc0 = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1E+06) * Math.Pow(ctx.Heff * 1E+03, 1.5);
        ctx.ConeBreakoutResistance = ctx.PhiMc * ctx.Nrkc0 * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn;
        // The moment factor is applied only when the base plate contact is not a gap, because it
        // uses the compression resultant from the concrete block stresses.
        if (!CalculatorUtil.IsBasePlateContactGap(ctx.BasePlateContactType))
        {
            // Ratio of the concrete compression resultant to the tension carried by the anchors of
            // the cone.
            var ratio = crtBlockStressData.NormalForceResultant / anchorGeom.Ft;
            ctx.LeverArm = CalculatorUtil.GetDistanceBetweenAnchorsTensileCenterAndConcreteCompressionCenter(fanchorGrid, crtBlockStressData, anchorGeom);
            // The factor stays 1 near an edge (CaMin below 1.5 Heff) or when the ratio is below
            // 0.8; otherwise a lever arm of 0.15 with Heff = 0.2 gives max(2 − 0.3 / 0.6, 1) =
            // 1.5.
            ctx.PsiMN = ctx.CaMin < 1.5 * ctx.Heff || ratio < 0.8 ? 1.0 : Math.Max(2.0 - 2.0 * ctx.LeverArm / 3.0 / ctx.Heff, 1.0);
            ctx.ConeBreakoutResistance *= ctx.PsiMN;
        }

        // Uses the group tension FtAnc of the cone, not the force of this single anchor.
        ctx.UnityCheckConeTensionRes = ctx.FtAnc / ctx.ConeBreakoutResistance;
        UnityCheckManager.Update(ctx, ctx.UnityCheckConeTensionRes, UnityCheckType.Strength);
    }

    public void ConcretePullOutResistanceCheck()
    {
        // The bearing area Ah comes from SetWasherPlatesProperties and depends on the anchor type.
        ctx.ConcretePullOutResistance = ctx.PhiMc * ctx.CoeffK1PullOut * ctx.Ah * ctx.Fc;
        // Floored at zero, so an anchor in compression (negative tension) yields no negative
        // ratio.
        ctx.UnityCheckConcretePullOutRes = Math.Max(ctx.BoltTensionForce / ctx.ConcretePullOutResistance, 0.0);
        UnityCheckManager.Update(ctx, ctx.UnityCheckConcretePullOutRes, UnityCheckType.Strength);
    }

    public void ConcreteSideFaceBlowOutResistanceCheck()
    {
        // Every blow-out group that lists this anchor is evaluated, and the group with the highest
        // unity check is kept together with all of its factors.
        foreach (BlowOutAnchorsData blowOutData in anchorGeom.BlowOutAnchorsData.Values)
        {
            if (blowOutData.ListOfBlowOutAnchorIDs == null || !blowOutData.ListOfBlowOutAnchorIDs.Contains(ctx.Id))
            {
                continue;
            }

            double nCrit = blowOutData.BlowOutCriticalAnchorsCount;
            double s = blowOutData.BlowOutSpacing;
            double c1 = blowOutData.BlowOutC1;
            double c2 = blowOutData.BlowOutC2;
            double eccNb = blowOutData.BlowOutEccN;
            double anc = blowOutData.BlowOutArea;
            double forceNc = blowOutData.BlowOutForce;
            // Reference area (4 c1)²: c1 = 0.1 gives 0.16.
            double ancBlow0 = Math.Pow(4.0 * c1, 2.0);
            double psiSnb = Math.Min(0.7 + 0.3 * c2 / 2.0 / c1, 1.0);
            // Group factor of at least 1: nCrit = 4, s = 0.2 and c1 = 0.1 give 2 + (1 − 2) · 0.2 /
            // 0.4 = 1.5.
            double psiGnb = Math.Max(Math.Sqrt(nCrit) + (1.0 - Math.Sqrt(nCrit)) * s / 4.0 / c1, 1.0);
            double psiECn = Math.Min(1.0 / (1.0 + 2.0 * eccNb / 4.0 / c1), 1.0);
            double nrkcb0 = ctx.CoeffK5 * c1 * 1000.0 * Math.Sqrt(ctx.Ah * 1E+06) * Math.Sqrt(ctx.Fc / 1E+06);
            double checkResult = ctx.PhiMc * nrkcb0 * anc / ancBlow0 * psiSnb * psiGnb * psiECn;
            double newUnityCheck = forceNc / checkResult;
            // Written as a negated comparison, so a NaN ratio is also skipped and never replaces
            // the stored values.
            if (!(newUnityCheck > ctx.UnityCheckConcreteEdgefailureRes))
            {
                continue;
            }

            ctx.C1blowOut = c1;
            ctx.C2blowOut = c2;
            ctx.SblowOut = s;
            ctx.EccNb = eccNb;
            ctx.PsiSnb = psiSnb;
            ctx.PsiGnb = psiGnb;
            ctx.PsiEcnb = psiECn;
            ctx.Acnb = anc;
            ctx.Acnb0 = ancBlow0;
            ctx.Nrkcb0 = nrkcb0;
            ctx.NblowOut = nCrit;
            ctx.FtBlowOut = blowOutData.BlowOutForce;
            ctx.ConcreteEdgeFailureResistance = checkResult;
            ctx.UnityCheckConcreteEdgefailureRes = newUnityCheck;
            ctx.ListOfBlowOutAnchorIDs = blowOutData.ListOfBlowOutAnchorIDs;
        }

        // Reports the governing blow-out ratio, which keeps its earlier value if no group contains
        // this anchor.
        UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteEdgefailureRes, UnityCheckType.Strength);
    }

    public void AnchorBearingResistanceCheck()
    {
        // Tracks the smallest resistance-to-force ratio across plates; the plate where that ratio
        // is lowest supplies all stored bearing values.
        double smallestUnityCheckRatio = double.MaxValue;
        for (int i = 0; i < allConnectedPlates.Count; i++)
        {
            double edgeDist = edgeDistances[i];
            if (!(edgeDist == 0.0))
            {
                double Fu = AUSUtil.GetPlateMaterialStrength(allConnectedPlates[i].Plate).Fu;
                double area = edgeDist * allConnectedPlates[i].Plate.Thickness * Fu;
                // Nominal bearing is the smaller of the diameter limit and the edge limit: d =
                // 0.02 and e = 0.05 give 0.064 t Fu against 0.05 t Fu, so the edge governs.
                double nominalBearing = Math.Min(3.2 * ctx.ConnectorDiameter * allConnectedPlates[i].Plate.Thickness * Fu, area);
                if (nominalBearing / ctx.BoltBearForces[i] < smallestUnityCheckRatio)
                {
                    smallestUnityCheckRatio = nominalBearing / ctx.BoltBearForces[i];
                    ctx.BearingResistance = nominalBearing * ctx.PhiBearing;
                    ctx.BearingForce = ctx.BoltBearForces[i];
                    ctx.BearingCriticalDist = edgeDist;
                    ctx.BearingPlateThickness = allConnectedPlates[i].Plate.Thickness;
                    ctx.BearingPlateFu = Fu;
                    ctx.Dnom = ctx.ConnectorDiameter;
                }
            }
        }
    }

    public void AnchorShearResistanceCheck()
    {
        // When the shear plane crosses the thread the smaller core area is used; otherwise the
        // gross shank area is used.
        double area = (ctx.ShearPlaneThread ? ctx.ConnectorCoreArea : ctx.ConnectorGrossArea);
        ctx.BoltShearResistanceAnchor = ctx.PhiMsShear * 0.62 * ctx.Fuf * area;
        ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;
        UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.StrengthPositive);
    }

    /// <summary>
    /// Treats the anchor as bending over a lever arm: its bending resistance, reduced by axial
    /// tension, is divided by that arm to give a shear resistance.
    /// </summary>
    public void AnchorShearResistanceCheckLeverArm()
    {
        ctx.AlphaM = 2.0;
        ctx.Wel = GenericCalculatorCommon.GetConnectorElasticSectionModulus(ctx.ShearPlaneThread ? ctx.ds : ctx.ConnectorDiameter);
        ctx.Mrks0 = 1.2 * ctx.Wel * ctx.Fuf;
        // Tension resistance is needed below; if it has not been computed yet, it is calculated
        // here, which also reports the tension unity check.
        if (ctx.BoltTensionResistance == 0.0)
        {
            BoltTensionResistanceCheck();
        }

        // Linear reduction for axial tension, floored at zero: tension at half the resistance
        // halves Mrks0, and tension at or above the resistance leaves no moment capacity.
        ctx.Mrks = Math.Max(ctx.Mrks0 * (1.0 - ctx.BoltTensionForce / ctx.BoltTensionResistance), 0.0);
        ctx.LeverArmA3 = 0.5 * ctx.ConnectorDiameter;

        // GroutTh is assigned here and also read by the basic steel interaction check, which
        // therefore sees the grout thickness only after this method has run.
        ctx.GroutTh = fanchorGrid.BasePlateContact.Thickness;
        ctx.LeverArmE1 = ctx.GroutTh + ctx.BasePlateTh / 2.0;
        // Lever arm = 0.5 d + grout + half the plate thickness: d = 0.02, grout 0.03 and plate
        // 0.02 give 0.01 + 0.04 = 0.05.
        ctx.LeverArmShear = ctx.LeverArmA3 + ctx.LeverArmE1;
        ctx.BoltShearResistanceAnchorLeverArm = ctx.PhiMsShear * ctx.AlphaM * ctx.Mrks / ctx.LeverArmShear;
        ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchorLeverArm;
        UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.StrengthPositive);
    }

    public void ConcreteShearBreakOutResistanceCheck()
    {
        // Reset so that the loop below keeps the maximum over the segments of this load case only.
        ctx.UnityCheckConcreteShearBreakOutRes = 0.0;
        ctx.Hc = concreteBlock.Depth;
        // Load-bearing length: d = 0.02 (not above 0.024) gives min(Hemb, 0.24); d = 0.03 gives
        // min(Hemb, max(0.24, 0.3)) = min(Hemb, 0.3).
        ctx.Lf = ((ctx.ConnectorDiameter <= 0.024) ? Math.Min(ctx.Hemb, 12.0 * ctx.ConnectorDiameter) : Math.Min(ctx.Hemb, Math.Max(8.0 * ctx.ConnectorDiameter, 300.0 / 1000.0)));
        anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var gridIntegralForceDictionary);
        anchorGeom.IsLoadCaseGridTooDistantFromSegment.TryGetValue(ctx.LoadCaseId, out var tooDistantSegmentsToGrid);
        anchorGeom.AvcAreas.TryGetValue(ctx.LoadCaseId, out var avcAreasLoadCaseDictionary);
        // The block normal is passed with each segment and its force to compute the load angle
        // alphaV.
        Vector3D crtNormVec = CalculatorUtil.GetCrtBlockNormVec(concreteBlock);
        foreach (KeyValuePair<ISegment3D, double> gridSegmentIntegralForce in gridIntegralForceDictionary)
        {
            // Segments carrying no integral force, or flagged as too distant from the grid, are
            // not checked.
            if (gridSegmentIntegralForce.Value == 0.0 || tooDistantSegmentsToGrid != null && tooDistantSegmentsToGrid.Contains(gridSegmentIntegralForce.Key))
            {
                continue;
            }

            IList<int> tributaryTransferAnchors = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.ListOfAvcAnchorIDs, gridSegmentIntegralForce.Key, ctx.Id);
            // A null result means this anchor transfers no shear to this segment.
            if (tributaryTransferAnchors == null)
            {
                continue;
            }

            ShearBreakoutAreaSegmentAnchorGroup shearBreakoutData = CalculatorUtil.GetSegmentDictionaryValue(avcAreasLoadCaseDictionary, gridSegmentIntegralForce.Key, ctx.Id);
            double avc = shearBreakoutData.AvcArea;
            double ca1Norm = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaNorm, gridSegmentIntegralForce.Key);
            double ca1Reduction = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaReductionsPerLoadCase, gridSegmentIntegralForce.Key, ctx.LoadCaseId);
            // The load-case reduction shortens the edge distance; a negative result marks the
            // check as failed with a NaN resistance and returns at once, before any unity check is
            // reported.
            ca1Norm -= ca1Reduction;
            if (ca1Norm < 0.0)
            {
                ctx.ConcreteConeCheckInShearFailed = true;
                ctx.ConcreteShearBreakOutResistance = double.NaN;
                return;
            }

            double ca2 = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerp, gridSegmentIntegralForce.Key);
            double ca2Max = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.CaPerpMax, gridSegmentIntegralForce.Key);
            double eccV = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.GridLoadCaseIntegralForceEccentricities, gridSegmentIntegralForce.Key, ctx.LoadCaseId);
            Vector3D shearBreakoutForce = CalculatorUtil.ExtractShearBreakOutForce(shearBreakoutData, gridSegmentIntegralForce.Key, ctx.LoadCaseId, tributaryTransferAnchors);
            double shearBreakoutForceMagnitude = shearBreakoutForce.Magnitude;
            double alphaV = CalculatorUtil.CalculateShearBreakoutAlphaV(shearBreakoutForce, gridSegmentIntegralForce.Key, crtNormVec);
            double spacing = CalculatorUtil.GetSegmentDictionaryValue(anchorGeom.Spacings, gridSegmentIntegralForce.Key);
            // Position of the segment in the dictionary's key order, stored as the critical
            // segment index.
            int antiClkSegIdx = gridIntegralForceDictionary.Keys.ToList().IndexOf(gridSegmentIntegralForce.Key);
            // Edge factor capped at 1: ca2 = 0.15 with ca1 = 0.2 gives 0.7 + 0.3 · 0.15 / 0.3 =
            // 0.85.
            double psiSv = Math.Min(0.7 + 0.3 * ca2 / 1.5 / ca1Norm, 1.0);
            // Thickness factor of at least 1: ca1 = 0.2 with Hc = 0.2 gives √1.5 ≈ 1.22.
            double psiHv = Math.Max(1.0, Math.Sqrt(1.5 * ca1Norm / ctx.Hc));
            double psiEcv = Math.Min(1.0 / (1.0 + 2.0 * eccV / 3.0 / ca1Norm), 1.0);
            // Load-angle factor capped at 1; alphaV = 0 gives exactly 1.
            double psiAlphaV = Math.Min(Math.Sqrt(1.0 / (Math.Pow(Math.Cos(alphaV), 2.0) + Math.Pow(0.5 * Math.Sin(alphaV), 2.0))), 1.0);
            ctx.PsiRev = 1.0;
            // Reference area 4.5 ca1²: ca1 = 0.2 gives 0.18.
            double avc0 = 4.5 * Math.Pow(ca1Norm, 2.0);
            // The exponents alpha and beta shrink as ca1 grows; vrkc0 applies them to the diameter
            // and Lf scaled by 1000.
            double alpha = 0.1 * Math.Pow(ctx.Lf / ca1Norm, 0.5);
            double beta = 0.1 * Math.Pow(ctx.ConnectorDiameter / ca1Norm, 0.2);
            double vrkc0 = ctx.CoeffK9 * Math.Pow(ctx.ConnectorDiameter * 1000.0, alpha) * Math.Pow(ctx.Lf * 1000.0, beta) * Math.Sqrt(ctx.Fc / 1E+06) * Math.Pow(ca1Norm * 1000.0, 1.5);
            double checkResult = ctx.PhiMc * vrkc0 * avc / avc0 * psiSv * psiHv * psiEcv * psiAlphaV * ctx.PsiRev;
            double newUnityCheck = shearBreakoutForceMagnitude / checkResult;
            // The segment with the highest ratio supplies every stored shear breakout value.
            if (newUnityCheck > ctx.UnityCheckConcreteShearBreakOutRes)
            {
                ctx.Acv = avc;
                ctx.Acv0 = avc0;
                ctx.EccV = eccV;
                ctx.SshearBreakout = spacing;
                ctx.C1 = ca1Norm;
                ctx.C2 = ca2;
                ctx.CaPerpMax = ca2Max;
                ctx.CaReduction = ca1Reduction;
                ctx.PsiSv = psiSv;
                ctx.PsiHv = psiHv;
                ctx.PsiEcv = psiEcv;
                ctx.AlphaV = alphaV;
                ctx.PsiAlphaV = psiAlphaV;
                ctx.Vrkc0 = vrkc0;
                ctx.CoeffAlpha = alpha;
                ctx.CoeffBeta = beta;
                ctx.ConcreteShearBreakOutResistance = checkResult;
                ctx.UnityCheckConcreteShearBreakOutRes = newUnityCheck;
                ctx.CriticalAvcSegmentIndex = antiClkSegIdx;
                ctx.ListOfAvcAnchorIDs = tributaryTransferAnchors;
                ctx.CriticalSegmentShearConeBreakoutForce = shearBreakoutForceMagnitude;
                // The flag is overwritten only when the segment has an entry.
                if (anchorGeom.IsCa1Reduced.TryGetValue(gridSegmentIntegralForce.Key, out var isCa1Reduced))
                {
                    ctx.IsCa1ReducedInAvcCalculation = isCa1Reduced;
                }
            }
        }

        UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteShearBreakOutRes, UnityCheckType.StrengthPositive);
    }

    public void ConcreteShearPryOutResistanceCheck()
    {
        // Pry-out reuses the cone breakout formula with the default geometry and no eccentricity,
        // so psiECn is fixed at 1.
        double psiSnb = Math.Min(0.7 + 0.3 * anchorGeom.DefaultCaMin / 1.5 / anchorGeom.DefaultHeff, 1.0);
        double psiGnb = Math.Min(0.5 + anchorGeom.DefaultHeff / 200.0 * 1000.0, 1.0);
        double psiECn = 1.0;
        double ancBlow0 = 9.0 * Math.Pow(anchorGeom.DefaultHeff, 2.0);
        double nrkcDef = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1E+06) * Math.Pow(anchorGeom.DefaultHeff * 1000.0, 1.5);
        // k8 is 1 for a DefaultHeff below 0.06 and 2 otherwise.
        ctx.CoeffK8 = (anchorGeom.DefaultHeff < 0.06 ? 1 : 2);
        ctx.NrkcDefault = nrkcDef * anchorGeom.DefaultAnc / ancBlow0 * psiSnb * psiGnb * psiECn;
        ctx.ConcretePryOutfailureResistance = ctx.PhiMc * ctx.CoeffK8 * ctx.NrkcDefault;
        anchorGeom.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out var gridIntegralForceDictionary);
        // The load for pry-out is the shear summed over the critical segments of this load case,
        // not the shear of this single anchor.
        ctx.ShearBreakOutForce = CalculatorUtil.CalculateGridIntegralShearForce(gridIntegralForceDictionary);
        ctx.UnityCheckPryOutfailureResistanceRes = ctx.ShearBreakOutForce / ctx.ConcretePryOutfailureResistance;
        UnityCheckManager.Update(ctx, ctx.UnityCheckPryOutfailureResistanceRes, UnityCheckType.StrengthPositive);
    }

    public void StandOffBendingCapacityCheck()
    {
        // When the thread lies in the shear plane, the thread-reduced diameter ds is used.
        double radius = ctx.ShearPlaneThread ? ctx.ds : ctx.ConnectorDiameter;
        ctx.S = GenericCalculatorCommon.GetConnectorPlasticSectionModulus(radius);
        ctx.Z = GenericCalculatorCommon.GetConnectorElasticSectionModulus(radius);
        // The effective modulus is limited to 1.5 times the elastic modulus.
        ctx.Ze = Math.Min(ctx.S, 1.5 * ctx.Z);
        // BoltMomentForce is set in SetStandOffProperties only for mortar flat packing.
        ctx.MomentResistance = ctx.PhiBoltTensionShear * ctx.Fyf * ctx.Ze;
        ctx.UnityCheckBending = ctx.BoltMomentForce / ctx.MomentResistance;
        UnityCheckManager.Update(ctx, ctx.UnityCheckBending, UnityCheckType.Stability);
    }

    public void StandOffCompressionCapacity(bool defaultCalculation = false)
    {
        // Inertia uses the thread-reduced diameter, while the radius of gyration divides it by the
        // tensile area.
        ctx.Is = GenericCalculatorCommon.GetConnectorMomentOfInertia(ctx.ds);
        ctx.r = Math.Sqrt(ctx.Is / ctx.ConnectorTensileArea);
        ctx.FactorKe = 2.0;
        // The effective length is twice the stand-off gap.
        ctx.le = ctx.FactorKe * ctx.StandOffGap;
        ctx.CoeffKf = 1.0;
        // Modified slenderness; the yield strength divided by 1e6 is compared against 250.
        ctx.lambdaN = ctx.le / ctx.r * Math.Sqrt(ctx.CoeffKf) * Math.Sqrt(ctx.Fyf / 1E+06 / 250.0);
        ctx.FactorAlphaA = 2100.0 * (ctx.lambdaN - 13.5) / (Math.Pow(ctx.lambdaN, 2.0) - 15.3 * ctx.lambdaN + 2050.0);
        ctx.ConstantAplhaB = 0.5;
        // lambda = lambdaN + alphaA · alphaB, with alphaB fixed at 0.5 and alphaA derived from
        // lambdaN above.
        ctx.lambda = ctx.lambdaN + ctx.FactorAlphaA * ctx.ConstantAplhaB;
        ctx.FactorEta = 0.00326 * (ctx.lambda - 13.5);
        ctx.FactorKsi = (Math.Pow(ctx.lambda / 90.0, 2.0) + 1.0 + ctx.FactorEta) / 2.0 / Math.Pow(ctx.lambda / 90.0, 2.0);
        ctx.FactorAlphaC = ctx.FactorKsi * (1.0 - Math.Sqrt(1.0 - Math.Pow(90.0 / ctx.FactorKsi / ctx.lambda, 2.0)));
        ctx.Ns = ctx.CoeffKf * ctx.ConnectorTensileArea * ctx.Fyf;
        // Capped at the section capacity Ns, so a reduction factor above 1 has no effect.
        ctx.Nc = Math.Min(ctx.FactorAlphaC * ctx.Ns, ctx.Ns);
        ctx.CompressionResistance = ctx.PhiBoltTensionShear * ctx.Nc;
        if (!defaultCalculation)
        {
            // The absolute value lets a compressive (negative) axial force be compared with the
            // positive resistance.
            ctx.UnityCheckCompression = Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckCompression, UnityCheckType.Stability);
        }
    }

    public void StandOffShearCapacityCheck()
    {
        // The shear area is taken as 0.844 of the tensile area.
        ctx.Aw = 0.844 * ctx.ConnectorTensileArea;
        ctx.BoltShearResistanceAnchor = ctx.PhiBoltTensionShear * 0.6 * ctx.Fyf * ctx.Aw;
        ctx.UnityCheckShearRes = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;
        UnityCheckManager.Update(ctx, ctx.UnityCheckShearRes, UnityCheckType.StrengthPositive);
    }

    public void StandOffTensileCapacityCheck(bool defaultCalculation = false)
    {
        // Stand-off tension uses the yield strength rather than the ultimate strength.
        ctx.Nt = ctx.ConnectorTensileArea * ctx.Fyf;
        ctx.BoltTensionResistance = ctx.PhiBoltTensionShear * ctx.Nt;
        if (!defaultCalculation)
        {
            ctx.UnityCheckTension = Math.Abs(ctx.BoltTensionForce) / ctx.BoltTensionResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckTension, UnityCheckType.Strength);
        }
    }

    private void InteractionTensionShearSteelBasicCheck()
    {
        // With mortar contact and non-zero grout the basic steel interaction is zero; otherwise it
        // is the sum of squared tension and shear ratios, e.g. 0.6² + 0.5² = 0.61.
        if (CalculatorUtil.IsMortarContactTypeWithNonZeroGrout(ctx.BasePlateContactType, ctx.GroutTh))
        {
            ctx.InteractionTensionShearSteelBasic = 0.0;
        }
        else
        {
            ctx.InteractionTensionShearSteelBasic = Math.Pow(ctx.UnityCheckTension, 2.0) + Math.Pow(ctx.UnityCheckShearRes, 2.0);
        }

        UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteelBasic, UnityCheckType.Stability);
    }

    /// <summary>
    /// The overall interaction is the larger of the steel and concrete sums, both recomputed here
    /// from the stored unity checks.
    /// </summary>
    public void InteractionTensionShearCheck()
    {
        InteractionTensionShearSteelBasicCheck();
        InteractionTensionShearConcreteCheck();
        ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShearSteelBasic, ctx.InteractionTensionShearConcrete);
    }

    public void InteractionTensionShearSteelCheck()
    {
        // For positive axial force, tension plus bending ratios are summed; otherwise compression
        // plus bending, using the resistances from the stand-off checks.
        ctx.InteractionTensionShearSteel = ((ctx.BoltTensionForce > 0.0) ? (ctx.BoltTensionForce / ctx.BoltTensionResistance + ctx.BoltMomentForce / ctx.MomentResistance) : (Math.Abs(ctx.BoltTensionForce) / ctx.CompressionResistance + ctx.BoltMomentForce / ctx.MomentResistance));
        UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel, UnityCheckType.Stability);
    }

    public void InteractionTensionShearConcreteCheck()
    {
        List<double> test = new List<double>
        {
            ctx.UnityCheckConeTensionRes,
            ctx.UnityCheckConcretePullOutRes,
            ctx.UnityCheckConcreteEdgefailureRes
        };
        // Entries the manager treats as invalid are dropped before the maximum is taken.
        double unityChecksMaxT = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(test);
        List<double> unityChecksA = new List<double> { ctx.UnityCheckConcreteShearBreakOutRes, ctx.UnityCheckPryOutfailureResistanceRes };
        double unityChecksMaxV = UnityCheckManager.RemoveInvalidValuesAndGetMaxUnityCheck(unityChecksA);
        // Sum of 1.5 powers: a tension ratio of 0.6 and a shear ratio of 0.5 give about 0.465 +
        // 0.354 = 0.818.
        ctx.InteractionTensionShearConcrete = Math.Pow(unityChecksMaxT, 1.5) + Math.Pow(unityChecksMaxV, 1.5);
        UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete, UnityCheckType.Stability);
    }

    private void GetFactors()
    {
        ctx.PhiMsTension = CodeBridgeAUS.GetCapacityFactorForAnchorTensionFailure(ctx.Fyf, ctx.Fuf);
        // The calculated factor is min(Fyf / Fuf, 0.8) when allowed: 640 / 800 gives 0.8 and 500 /
        // 800 gives 0.625; otherwise the factor is 2/3.
        ctx.PhiMsShear = (GenericCalculatorAUS.UseCalculatedSafetyFactorForAnchorShearResistance(ctx.Fyf, ctx.Fuf) ? Math.Min(ctx.Fyf / ctx.Fuf, 0.8) : (2.0 / 3.0));
        ctx.PhiMc = steelSettings.Calculation.Analysis.CodeFactors.AnchorsConcreteFailureModes;
        ctx.PhiBoltTensionShear = steelSettings.Calculation.Analysis.CodeFactors.BoltsInTensionAndShear;
        ctx.PhiBearing = steelSettings.Calculation.Analysis.CodeFactors.StructuralSteelPlyInBearing;
        // The cone coefficient depends on both the anchor type and cracking; the other
        // coefficients depend only on cracking.
        ctx.CoeffK1ConeBreakOut = ((ctx.AnchorType == AnchorType.Bolt) ? (IsCrackedConcrete ? 7.7 : 11.0) : (IsCrackedConcrete ? 8.9 : 12.7));
        ctx.CoeffK1PullOut = (IsCrackedConcrete ? 8.0 : 11.2);
        ctx.CoeffK5 = (IsCrackedConcrete ? 8.7 : 12.2);
        ctx.CoeffK9 = (IsCrackedConcrete ? 1.7 : 2.4);
    }

    private void ExtractTensionShearForces(BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes)
    {
        ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(anchorBoltInternalForcesShearPlanes);
        ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(anchorBoltInternalForcesShearPlanes);
        // The largest shear over all shear planes governs.
        ctx.BoltShearForce = ctx.BoltShearForces.Max();
        ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);
    }

    private void SetWasherPlatesProperties()
    {
        // Anchor1 uses a circular washer with net area π/4 (D² − d²): D = 0.06 and d = 0.02 give ≈
        // 0.00251, and a thickness of (0.06 − 0.02) / 6 ≈ 0.0067.
        if (ctx.AnchorType == AnchorType.Anchor1)
        {
            ctx.WasherThickness = (ctx.AnchorWasherPlateSize - ctx.ConnectorDiameter) / 6.0;
            ctx.Ah = Math.PI / 4.0 * (Math.Pow(ctx.AnchorWasherPlateSize, 2.0) - Math.Pow(ctx.ConnectorDiameter, 2.0));
        }

        if (ctx.AnchorType == AnchorType.Anchor2)
        {
            // Anchor2 uses a square plate minus the round hole, D² − π d² / 4; other anchor types
            // leave Ah unchanged.
            ctx.Ah = Math.Pow(ctx.AnchorWasherPlateSize, 2.0) - Math.PI / 4.0 * Math.Pow(ctx.ConnectorDiameter, 2.0);
        }
    }

    private void SetStandOffProperties()
    {
        // Thread-reduced diameter, read by the bending, lever-arm and compression checks.
        ctx.ds = GenericCalculatorCommon.GetConnectorDiameterReducedByThread(connector.Properties.ConnectorTensileArea);
        ctx.BasePlateTh = fanchorGrid.BasePlate.Thickness;
        // The stand-off gap and moment are set only for mortar flat packing; otherwise they keep
        // their prior values.
        if (fanchorGrid?.BasePlateContact?.Type == BasePlateContactType.MortarFlatPacking)
        {
            ctx.Lgap = fanchorGrid.BasePlateContact.Thickness;
            // Gap = grout + d/2 + plate/2: grout 0.03, d 0.02 and plate 0.02 give 0.03 + 0.01 +
            // 0.01 = 0.05.
            ctx.StandOffGap = fanchorGrid.BasePlateContact.Thickness + ctx.ConnectorDiameter / 2.0 + fanchorGrid.BasePlate.Thickness / 2.0;
            ctx.BoltMomentForce = Math.Abs(ctx.BoltShearForces.Max()) * ctx.StandOffGap;
        }
    }

    public void ExecuteChecks()
    {
        // The factory-chosen calculation calls back the check methods of this instance, and the
        // status is set once it returns.
        anchorageTypeFactory.GetAnchorageCalculation(ctx).ExecuteResistanceChecks(this);
        UnityCheckManager.SetCheckStatus(ctx);
    }
}
