using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheck.Common;
using PrideZa.ConnectionCheck.GeometricCalculations.AnchorsInteractionBetweenBasePlates;
using SyneLin.ConnectionCalculator.Helpers;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// A cast-in anchor's checks in one load case by EN 1992-4: steel failure in tension (7.2.1.3)
    /// and shear without lever arm (7.2.2.3.1), concrete cone failure of its tensioned group
    /// (7.2.1.4), pull-out of a headed or washer plate anchor (7.2.1.5), concrete edge failure
    /// (7.2.2.5), pry-out (7.2.2.4) and the interactions of Table 7.3, on the cone geometry that
    /// 038's ConeBreakoutChecksEN has the cone breakout areas worked out for.
    /// </summary>
    public class AnchorCalculatorEN
    {
        private readonly AnchorCheckResDataExt ctx;
        private readonly SteelEN steelSettings;
        private IOpenAnchorGrid grid;
        private AnchorGeometryData geometry;

        public AnchorCalculatorEN(AnchorCheckResDataExt ctx, SteelEN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IConnector connector, IOpenAnchorGrid grid, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes forces, AnchorGeometryData geometry, bool areBasePlatesAnchorsOfSameType, IAnchorsInteractionBetweenBasePlates interaction)
        {
            this.grid = grid;
            this.geometry = geometry;
            ctx.Anchor = true;
            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.AnchorLabel + connector.UniqueId;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.AnchorType = grid.AnchorTypeData;
            ctx.BasePlateContactType = CalculatorUtil.GetBasePlateContactType(grid);
            ctx.Hemb = connector.Length;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorFy = CalculatorUtil.GetAnchorYieldStrength(grid, connector);
            ctx.BoltElongation = connector.Properties.Elongation;
            ctx.AnchorWasherPlateSize = CalculatorUtil.GetAnchorWasherPlateSize(grid);
            ctx.Fc = grid.ConcreteBlock.Material.Fc;
            ctx.CrackedConcrete = steelSettings.Calculation.Analysis.ConcreteBlock.CrackedConcrete;
            ctx.ConeBreakoutCheckType = steelSettings.Calculation.Analysis.AnalysisGeneral.ConcreteBreakoutResistance;
            ctx.ShearPlaneThread = grid.ShearPlaneThread;
            ctx.AreBasePlatesAnchorsOfSameType = areBasePlatesAnchorsOfSameType;
            ctx.IsAnchorInteractingInTensionWithAnchorsOfAnotherBasePlate = interaction.IsAnchorInteractingInTension(connector);
            ctx.IsAnchorInteractingInShearWithAnchorsOfAnotherBasePlate = interaction.IsAnchorInteractingInShear(connector);
            ctx.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces = interaction.AreMoreWinklersOnOneConcreteBlockAndMoreSurfaces();
            ctx.NumberOfShearPlanes = forces.Count;
            ctx.BoltTensionForce = forces.GetTensionForce();
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
            ctx.BoltShearForce = ctx.BoltShearForces.DefaultIfEmpty(0.0).Max();
            ctx.GammaC_EN = steelSettings.Calculation.Analysis.CodeFactors.GammaC;
            ctx.GammaMc_EN = ctx.GammaC_EN * steelSettings.Calculation.Analysis.CodeFactors.GammaInst;
            ctx.GammaMsTension_EN = GenericCalculatorEN.PartialSafetyFactorForAnchorTensionResistance(ctx.ConnectorFy, ctx.ConnectorFu);
            ctx.GammaMsShear_EN = GenericCalculatorEN.PartialSafetyFactorForAnchorShearResistance(ctx.ConnectorFy, ctx.ConnectorFu);
            CalculatorUtil.SetShearForceTransferMethod(grid, ctx);
        }

        public void ExecuteChecks()
        {
            SteelTension();
            SteelShear();
            if (ctx.ConeBreakoutCheckType != ConeBreakoutCheckType.NoCheck)
            {
                ConeBreakout();
                PullOut();
                EdgeFailure();
                PryOut();
            }

            Interactions();
            UnityCheckManager.SetCheckStatus(ctx);
        }

        /// <summary>NRk,s = As fuk (headed studs: A fuk), against the anchor's tension.</summary>
        private void SteelTension()
        {
            ctx.Nrks = AnchorCalculatorHelper.IsHeadedStudAnchor(ctx.AnchorType)
                ? GenericCalculatorEN.AnchorHeadedStudTensionResistanceCharacteristic(ctx.ConnectorFu, ctx.ConnectorGrossArea)
                : GenericCalculatorEN.AnchorStraightTensionResistanceCharacteristic(1.0, ctx.ConnectorFu, ctx.ConnectorTensileArea);
            ctx.BoltTensionResistance = GenericCalculatorEN.AnchorDesignResistance(ctx.Nrks, ctx.GammaMsTension_EN);
            ctx.UnityCheckTension = Math.Max(0.0, ctx.BoltTensionForce) / ctx.BoltTensionResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckTension, UnityCheckType.Tension);
        }

        /// <summary>VRk,s = k7 k6 As fuk (k6 0.6 up to fuk 500 MPa, else 0.5; k7 0.8 for a brittle steel).</summary>
        private void SteelShear()
        {
            ctx.CoeffK6 = GenericCalculatorEN.GetAnchorCoefficientK6(ctx.ConnectorFu);
            ctx.CoeffK7 = GenericCalculatorEN.GetStraightAnchorCoeffK7(ctx.BoltElongation > 0 ? ctx.BoltElongation : 0.08);
            ctx.Vrks0 = GenericCalculatorEN.GetStraightAnchorVrks0(ctx.CoeffK6, ctx.ConnectorFu, ctx.ConnectorTensileArea);
            ctx.Vrks = GenericCalculatorEN.AnchorStraightShearResistanceCharacteristic(ctx.Vrks0, ctx.CoeffK7);
            ctx.BoltShearResistanceAnchor = GenericCalculatorEN.AnchorDesignResistance(ctx.Vrks, ctx.GammaMsShear_EN);
            ctx.BoltShearResistance = ctx.BoltShearResistanceAnchor;
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistanceAnchor;
            UnityCheckManager.Update(ctx, ctx.UnityCheckShear, UnityCheckType.Shear);
        }

        /// <summary>
        /// NRk,c = N0Rk,c Ac,N / A0c,N psi_s,N psi_re,N psi_ec,N with N0Rk,c = k1 sqrt(fck) hef^1.5
        /// (N, MPa, mm; k1 7.7 cracked, 11.0 uncracked), against the tension of the anchor's group.
        /// </summary>
        private void ConeBreakout()
        {
            ctx.ListOfAncAnchorIDs = geometry.ListOfAncAnchorIDs;
            ctx.Heff = geometry.Heff;
            ctx.IsHeffReduced = geometry.HeffReduction > 0.0;
            ctx.HeffReduction = geometry.HeffReduction;
            ctx.CaMin = geometry.CaMin;
            ctx.CaMax = geometry.CaMax;
            ctx.FtAnc = geometry.Ft;
            ctx.EccNx = geometry.eNx;
            ctx.EccNy = geometry.eNy;
            ctx.EccN = Math.Sqrt(ctx.EccNx * ctx.EccNx + ctx.EccNy * ctx.EccNy);
            ctx.CoeffK1ConeBreakOut = ctx.CrackedConcrete ? 7.7 : 11.0;
            ctx.Nrkc0 = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1e6) * Math.Pow(ctx.Heff * 1e3, 1.5);
            ctx.Acn0 = 9.0 * ctx.Heff * ctx.Heff;
            ctx.Acn = geometry.Anc;
            ctx.PsiSn = Math.Min(0.7 + 0.3 * ctx.CaMin / (1.5 * ctx.Heff), 1.0);
            ctx.PsiRen = Math.Min(0.5 + ctx.Heff * 1e3 / 200.0, 1.0);
            ctx.PsiEcNx = 1.0 / (1.0 + 2.0 * ctx.EccNx / (3.0 * ctx.Heff));
            ctx.PsiEcNy = 1.0 / (1.0 + 2.0 * ctx.EccNy / (3.0 * ctx.Heff));
            ctx.PsiEcn = ctx.PsiEcNx * ctx.PsiEcNy;
            ctx.PsiMN = 1.0;
            ctx.Nrkc = ctx.Nrkc0 * ctx.Acn / ctx.Acn0 * ctx.PsiSn * ctx.PsiRen * ctx.PsiEcn * ctx.PsiMN;
            ctx.ConeBreakoutResistance = ctx.Nrkc / ctx.GammaMc_EN;
            ctx.UnityCheckConeTensionRes = ctx.FtAnc / ctx.ConeBreakoutResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckConeTensionRes, UnityCheckType.Strength);
        }

        /// <summary>NRk,p = k2 Ah fck (k2 7.5 cracked, 10.5 uncracked) for an anchor with a head or a washer plate.</summary>
        private void PullOut()
        {
            double d = ctx.ConnectorDiameter, size = ctx.AnchorWasherPlateSize;
            if (size <= d || !AnchorCalculatorHelper.IsWasherPlateOrHeadedStudAnchor(ctx.AnchorType))
            {
                return;
            }

            ctx.Ah = AnchorCalculatorHelper.IsRectangularWasherPlateAnchor(ctx.AnchorType) ? size * size - Math.PI * d * d / 4.0 : Math.PI / 4.0 * (size * size - d * d);
            ctx.CoeffK2PullOut = ctx.CrackedConcrete ? 7.5 : 10.5;
            ctx.Nrkp = ctx.CoeffK2PullOut * ctx.Ah * ctx.Fc;
            ctx.ConcretePullOutResistance = ctx.Nrkp / ctx.GammaMc_EN;
            ctx.UnityCheckConcretePullOutRes = Math.Max(0.0, ctx.BoltTensionForce) / ctx.ConcretePullOutResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckConcretePullOutRes, UnityCheckType.Strength);
        }

        /// <summary>
        /// VRk,c = V0Rk,c Ac,V / A0c,V psi_s,V psi_h,V psi_ec,V psi_alpha,V psi_re,V at each edge the
        /// group's shear heads for, with V0Rk,c = k9 d^a lf^b sqrt(fck) c1^1.5 (k9 1.7 cracked, 2.4
        /// uncracked), against the shear of the anchors nearest to that edge.
        /// </summary>
        private void EdgeFailure()
        {
            IConcreteBlock block = grid.ConcreteBlock;
            ctx.Hc = block.Depth;
            ctx.CoeffK9 = ctx.CrackedConcrete ? 1.7 : 2.4;
            ctx.Lf = ctx.ConnectorDiameter <= 0.024 ? Math.Min(ctx.Hemb, 12.0 * ctx.ConnectorDiameter) : Math.Min(ctx.Hemb, Math.Max(8.0 * ctx.ConnectorDiameter, 0.3));
            if (!geometry.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out IDictionary<ISegment3D, double> segmentForces))
            {
                return;
            }

            geometry.AvcAreas.TryGetValue(ctx.LoadCaseId, out var areas);
            Vector3D normal = CalculatorUtil.GetCrtBlockNormVec(block);
            foreach (KeyValuePair<ISegment3D, double> segmentForce in segmentForces.Where(s => s.Value > 0.0))
            {
                IList<int> row = CalculatorUtil.GetSegmentDictionaryValue(geometry.ListOfAvcAnchorIDs, segmentForce.Key, ctx.Id);
                if (row == null)
                {
                    continue;
                }

                ShearBreakoutAreaSegmentAnchorGroup group = CalculatorUtil.GetSegmentDictionaryValue(areas, segmentForce.Key, ctx.Id);
                double c1 = CalculatorUtil.GetSegmentDictionaryValue(geometry.CaNorm, segmentForce.Key);
                double c2 = CalculatorUtil.GetSegmentDictionaryValue(geometry.CaPerp, segmentForce.Key);
                double ecc = CalculatorUtil.GetSegmentDictionaryValue(geometry.GridLoadCaseIntegralForceEccentricities, segmentForce.Key, ctx.LoadCaseId);
                Vector3D force = CalculatorUtil.ExtractShearBreakOutForce(group, segmentForce.Key, ctx.LoadCaseId, row);
                double alphaV = CalculatorUtil.CalculateShearBreakoutAlphaV(force, segmentForce.Key, normal);
                double a = 0.1 * Math.Sqrt(ctx.Lf / c1);
                double b = 0.1 * Math.Pow(ctx.ConnectorDiameter / c1, 0.2);
                double vrkc0 = ctx.CoeffK9 * Math.Pow(ctx.ConnectorDiameter * 1e3, a) * Math.Pow(ctx.Lf * 1e3, b) * Math.Sqrt(ctx.Fc / 1e6) * Math.Pow(c1 * 1e3, 1.5);
                double avc0 = 4.5 * c1 * c1;
                double psiSv = Math.Min(0.7 + 0.3 * c2 / (1.5 * c1), 1.0);
                double psiHv = Math.Max(Math.Sqrt(1.5 * c1 / ctx.Hc), 1.0);
                double psiEcv = 1.0 / (1.0 + 2.0 * ecc / (3.0 * c1));
                double cos = Math.Cos(alphaV), sin = Math.Sin(alphaV);
                double psiAlphaV = Math.Max(Math.Sqrt(1.0 / (cos * cos + 0.25 * sin * sin)), 1.0);
                double resistance = vrkc0 * group.AvcArea / avc0 * psiSv * psiHv * psiEcv * psiAlphaV * 1.0 / ctx.GammaMc_EN;
                double uc = force.Magnitude / resistance;
                if (uc > ctx.UnityCheckConcreteShearBreakOutRes)
                {
                    ctx.C1 = c1;
                    ctx.C2 = c2;
                    ctx.Acv = group.AvcArea;
                    ctx.Acv0 = avc0;
                    ctx.EccV = ecc;
                    ctx.AlphaV = alphaV;
                    ctx.PsiSv = psiSv;
                    ctx.PsiHv = psiHv;
                    ctx.PsiEcv = psiEcv;
                    ctx.PsiAlphaV = psiAlphaV;
                    ctx.PsiRev = 1.0;
                    ctx.CoeffAlpha = a;
                    ctx.CoeffBeta = b;
                    ctx.Vrkc0 = vrkc0;
                    ctx.Vrkc = resistance * ctx.GammaMc_EN;
                    ctx.ConcreteShearBreakOutResistance = resistance;
                    ctx.CriticalSegmentShearConeBreakoutForce = force.Magnitude;
                    ctx.ListOfAvcAnchorIDs = row;
                    ctx.UnityCheckConcreteShearBreakOutRes = uc;
                }
            }

            UnityCheckManager.Update(ctx, ctx.UnityCheckConcreteShearBreakOutRes, UnityCheckType.Strength);
        }

        /// <summary>VRk,cp = k8 NRk,c (k8 = 2) of the whole grid's unloaded cone, against the grid's shear.</summary>
        private void PryOut()
        {
            double heff = geometry.DefaultHeff;
            double nrkc0 = ctx.CoeffK1ConeBreakOut * Math.Sqrt(ctx.Fc / 1e6) * Math.Pow(heff * 1e3, 1.5);
            double psiS = Math.Min(0.7 + 0.3 * geometry.DefaultCaMin / (1.5 * heff), 1.0);
            double psiRe = Math.Min(0.5 + heff * 1e3 / 200.0, 1.0);
            ctx.NrkcDefault = nrkc0 * geometry.DefaultAnc / (9.0 * heff * heff) * psiS * psiRe;
            ctx.CoeffK8 = 2.0;
            ctx.Vrkcp = ctx.CoeffK8 * ctx.NrkcDefault;
            ctx.ConcretePryOutfailureResistance = ctx.Vrkcp / ctx.GammaMc_EN;
            geometry.CriticalSegmentsLoadCaseIntegralForces.TryGetValue(ctx.LoadCaseId, out IDictionary<ISegment3D, double> segmentForces);
            ctx.ShearBreakOutForce = segmentForces == null ? 0.0 : CalculatorUtil.CalculateGridIntegralShearForce(segmentForces);
            ctx.UnityCheckPryOutfailureResistanceRes = ctx.ShearBreakOutForce / ctx.ConcretePryOutfailureResistance;
            UnityCheckManager.Update(ctx, ctx.UnityCheckPryOutfailureResistanceRes, UnityCheckType.Strength);
        }

        /// <summary>Table 7.3: steel (NEd/NRd,s)^2 + (VEd/VRd,s)^2, concrete (beta_N)^1.5 + (beta_V)^1.5.</summary>
        private void Interactions()
        {
            ctx.InteractionTensionShearSteel = Math.Pow(ctx.UnityCheckTension, 2) + Math.Pow(ctx.UnityCheckShear, 2);
            UnityCheckManager.Update(ctx, ctx.InteractionTensionShearSteel);
            double betaN = Math.Max(ctx.UnityCheckConeTensionRes, ctx.UnityCheckConcretePullOutRes);
            double betaV = Math.Max(ctx.UnityCheckConcreteShearBreakOutRes, ctx.UnityCheckPryOutfailureResistanceRes);
            ctx.InteractionTensionShearConcrete = Math.Pow(betaN, 1.5) + Math.Pow(betaV, 1.5);
            UnityCheckManager.Update(ctx, ctx.InteractionTensionShearConcrete);
            ctx.InteractionTensionShear = Math.Max(ctx.InteractionTensionShearSteel, ctx.InteractionTensionShearConcrete);
        }
    }
}
