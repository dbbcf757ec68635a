/*
 * Runs the Indian Standard checks for one ordinary bolt in one load case and writes every input,
 * intermediate value and result into the shared BoltCheckResDataExt passed to the constructor.
 * Initialize must run first: it copies connector properties and per-shear-plane forces into that
 * object, keeps the plate and distance lists for later, and reads the gamma factors. ExecuteChecks
 * then computes the tension, shear and bearing resistances and turns them into unity checks. The
 * shear resistance can be reduced for long grip lengths and for filler plate packs. The largest
 * unity check sets the pass/fail status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;

namespace PrideZa.QuaroMex.Calculators
{
    public class BoltCalculatorIS
    {
        /// <summary>
        /// Output object shared with the caller; every step reads earlier results from it and
        /// writes its own back, so the step order matters.
        /// </summary>
        private readonly BoltCheckResDataExt ctx;
        private readonly SteelIND steelSettings;

        private IConnector Connector { get; set; }
        private IList<IOpenConnectorGridPart> AllConnectedPlates { get; set; }
        /// <summary>
        /// Indexed by the same position as AllConnectedPlates and ctx.BoltBearForces, so entry i
        /// describes plate i.
        /// </summary>
        private IList<double>? EdgeDistances { get; set; }
        private IList<double>? InterDistances { get; set; }
        private IList<int> FillerPlatesIDs { get; set; }

        public BoltCalculatorIS(BoltCheckResDataExt ctx, SteelIND steelSettings)
        {
            System.ArgumentNullException.ThrowIfNull(ctx);
            System.ArgumentNullException.ThrowIfNull(steelSettings);

            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        /// <summary>
        /// initializes the bolt check data
        /// </summary>
        /// <param name="connector">bolts connector</param>
        /// <param name="allConnectedPlates">list of the bolt plates, that are connected to connector</param>
        /// <param name="loadCase">load case</param>
        /// <param name="boltInternalForcesShearPlanes">internal forces of each bolt shear plane</param>
        /// <param name="boltLCS">bolt LCS</param>
        /// <param name="connectorGrid">bolts grid, that the connector is associated with</param>
        /// <param name="gripLength">grip length</param>
        /// <param name="edgeDistances">edge distances</param>
        /// <param name="interDistances">inter distances</param>
        /// <param name="connectorData">init data</param>
        public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> allConnectedPlates,
            KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, IMatrix44 boltLCS,
            IOpenConnectorGrid connectorGrid, double gripLength, IList<double>? edgeDistances, IList<double>? interDistances, IConnectorData connectorData)
        {
            // These members are only set here, so ExecuteChecks relies on Initialize having run.
            Connector = connector;
            AllConnectedPlates = allConnectedPlates;
            EdgeDistances = edgeDistances;
            InterDistances = interDistances;
            // Used by the packing reduction to pick which connected plates count as fillers.
            FillerPlatesIDs = connectorData.FillerPlates;

            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;

            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.BoreHoleDiameter = connector.Properties.BoreHole;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFy = connector.Properties.fy;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorGripLength = gripLength;
            ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
            ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(boltLCS, boltInternalForcesShearPlanes);
            // The governing shear force is the largest force over all shear planes. For example,
            // planes carrying 12 and 18 give 18.
            ctx.BoltShearForce = ctx.BoltShearForces.Max();
            ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(boltInternalForcesShearPlanes);
            // The shear-plane count equals the number of entries in the internal force collection.
            ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
            ctx.ShearPlaneThread = connectorGrid.ShearPlaneThread;
            ctx.IsBoltInBending = CalculatorUtil.IsConnectorInCollection(connector, connectorData.ConnectorsInBending);

            // The gamma factors must be in ctx before any resistance is computed, because every
            // resistance divides by them.
            GetFactors();
        }

        /// <summary>
        /// Executes all the individual checks of the bolt, and calculates the max unity check.
        /// </summary>
        public void ExecuteChecks()
        {
            // Resistances are computed before the unity checks that divide by them.
            // UnityCheckShearExt must precede InteractionTensionShearExt, which uses
            // UnityCheckShearMax. The status comes last because it reads MaxUnityCheck.
            BoltTensionResistanceCheck();
            BoltShearResistanceCheck();
            BoltBearingResistanceCheck();
            UnityCheckTensionExt();
            UnityCheckShearExt();
            InteractionTensionShearExt();
            MaxUnityCheckExt();
            CheckStatusExt();
        }

        /// <summary>
        /// Gets current gamma values
        /// </summary>
        private void GetFactors()
        {
            ctx.GammaMb_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaMb;
            ctx.GammaM0_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
        }

        /// <summary>
        /// Sets BetaLg_IS to NaN first, so a stale factor from an earlier call never survives when
        /// no reduction applies.
        /// </summary>
        private bool ImplementGripLengthReduction()
        {
            ctx.BetaLg_IS = double.NaN;
            if (!double.IsNaN(ctx.ConnectorGripLength) && ctx.ConnectorGripLength > 5 * ctx.ConnectorDiameter)
            {
                // For example, d = 20 and grip = 150 exceed 5d = 100, giving 8 / (3 + 7.5) ≈
                // 0.762. A NaN grip length skips the reduction.
                ctx.BetaLg_IS = 8 / (3 + ctx.ConnectorGripLength / ctx.ConnectorDiameter);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Calculates the total pack thickness of the filler plates
        /// </summary>
        private bool GetPackingPlateThickness()
        {
            // A plate counts as filler when its plate UniqueId is in FillerPlatesIDs. The sum is
            // written to ctx only when at least one such plate exists.
            IList<IOpenConnectorGridPart> packingPlates = AllConnectedPlates.ToList().FindAll(p => FillerPlatesIDs.Contains(p.Plate.UniqueId));
            if (packingPlates != null && packingPlates.Count > 0)
            {
                ctx.FillerPlatesPackTh = packingPlates.Sum(p => p.Plate.Thickness);
                return true;
            }
            return false;
        }

        private bool ImplementPlatePackagingReduction()
        {
            ctx.BetaPacking = double.NaN;
            // The reduction applies only when a filler pack exists and its total thickness exceeds
            // 0.006. Otherwise BetaPacking stays NaN.
            if (GetPackingPlateThickness() && ctx.FillerPlatesPackTh > 0.006)
            {
                // The thickness is scaled by 1000 before the factor is taken. For example, a pack
                // of 0.010 gives 1 − 0.0125 × 10 = 0.875.
                double betaPackCorrected = 1 - 0.0125 * ctx.FillerPlatesPackTh * 1000;
                // From a pack of 0.080 upward the formula would turn negative, so it is held at 0.
                ctx.BetaPacking = betaPackCorrected < 0 ? 0 : betaPackCorrected;
                return true;
            }

            return false;
        }

        /// <summary>
        /// bolt tension resistance check used in IS (based on eurocode)
        /// </summary>
        private void BoltTensionResistanceCheck()
        {
            // In IS, FgM is usually given by manufacturers, or from testing data. Therefore, added factor gamma M0 is unnecessary.
            ctx.Tnb_IS = Math.Min(0.9 * ctx.ConnectorFu * ctx.ConnectorTensileArea, ctx.ConnectorFy * ctx.ConnectorGrossArea * ctx.GammaMb_IS / ctx.GammaM0_IS);
            // Tnb_IS takes the smaller of 0.9·fu·As and fy·Ag·γMb/γM0. After the division by γMb,
            // the second branch reduces to fy·Ag/γM0.
            ctx.BoltTensionResistance = ctx.Tnb_IS / ctx.GammaMb_IS;
        }

        /// <summary>
        /// bolt shear resistance check based on eurocode
        /// </summary>
        private void BoltShearResistanceCheck()
        {
            // When the shear plane passes through the thread, the smaller tensile area is used
            // instead of the gross area.
            double bltArea = ctx.ShearPlaneThread ? ctx.ConnectorTensileArea : ctx.ConnectorGrossArea;  // if the shearplane passes on the teth of the bolt, use the tensile area instead
            // The nominal shear capacity uses fu/√3 times the chosen area.
            ctx.Vnsb_IS = ctx.ConnectorFu * bltArea / Math.Sqrt(3);
            ctx.BoltShearResistance = ctx.Vnsb_IS / ctx.GammaMb_IS;
            // The grip-length and packing factors are independent and multiply together when both
            // apply. For example, 0.762 × 0.875 ≈ 0.667 of the unreduced value.
            if (ImplementGripLengthReduction())
            {
                ctx.BoltShearResistance *= ctx.BetaLg_IS;
            }
            if (ImplementPlatePackagingReduction())
            {
                ctx.BoltShearResistance *= ctx.BetaPacking;
            }
        }

        /// <summary>
        /// bolt bearing resistance check used in IS (based on eurocode)
        /// </summary>
        private void BoltBearingResistanceCheck()
        {
            // Among all plates, the one with the lowest ratio of design resistance to force
            // governs the reported bearing values.
            double criticalRatio = double.MaxValue; // this is a check ratio of resistance/force
            // calculate the bearing resistance of each connected plate
            for (int i = 0; i < AllConnectedPlates.Count; i++)
            {
                IOpenPlate plate = AllConnectedPlates[i].Plate;
                double Fu = 0;
                // A plate whose material is not IMatSteel keeps Fu = 0. Its nominal bearing
                // resistance is then 0, and the fu ratio term below becomes infinite.
                if (plate.Material is IMatSteel material)
                {
                    Fu = material.fu;
                }
                // Positive infinity is the fallback value for these distances, so a distance
                // missing for this plate cannot govern kb.
                double minedgedist = PrideZa.ConnectionCheck.CalculatorUtil.GetListValueSafe(EdgeDistances, i, double.PositiveInfinity);
                double mininterdist = PrideZa.ConnectionCheck.CalculatorUtil.GetListValueSafe(InterDistances, i, double.PositiveInfinity);
                // kb is the smallest of four terms. For example, edge 30, pitch 60, hole 22, bolt
                // fu 800 and plate fu 410 give 0.455, 0.659, 1.95 and 1, so kb = 0.455.
                double kb = new List<double>
                {
                    (minedgedist) / 3 / ctx.BoreHoleDiameter,
                    (mininterdist) / 3 / ctx.BoreHoleDiameter - 0.25,
                    ctx.ConnectorFu / Fu,
                    1,
                }.Min();
                double nominalBearingResistanceTemp = 2.5 * kb * ctx.ConnectorDiameter * plate.Thickness * Fu;
                // The hole-type reduction factor depends on both the connector and this plate.
                double reductionFactorTemp = UtilIS.GetBearingResistanceReductionFactor(Connector, plate);

                // The design bearing strength is the nominal value divided by γMb and then
                // multiplied by the hole reduction factor.
                double CalculateDesignBearingStrength() => nominalBearingResistanceTemp / ctx.GammaMb_IS * reductionFactorTemp;

                // Every plate's design resistance is recorded here, not only the governing one.
                ctx.BoltBearingResistancesByPlateID.Add(plate.UniqueId, CalculateDesignBearingStrength());

                // The governing plate is the one with the smallest resistance-to-force ratio, not
                // the smallest resistance. All the reported bearing values come from that single
                // plate.
                if (CalculateDesignBearingStrength() / ctx.BoltBearForces[i] < (double)criticalRatio)
                {
                    criticalRatio = CalculateDesignBearingStrength() / ctx.BoltBearForces[i];
                    ctx.Vnpb_IS = nominalBearingResistanceTemp;
                    ctx.BoltBearingResistance = CalculateDesignBearingStrength();
                    ctx.BoltMinEdgeDist = minedgedist;
                    ctx.BoltMinInterDist = mininterdist;
                    ctx.kb_IS = kb;
                    ctx.BoltBearingForce = ctx.BoltBearForces[i];
                    ctx.CriticalPlateThickness = plate.Thickness;
                    ctx.CriticalPlateBearingStrength = Fu;
                    ctx.BoltHoleBearResRedFactor = reductionFactorTemp;
                }
            }
        }

        private void UnityCheckTensionExt()
        {
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
        }

        private void UnityCheckShearExt()
        {
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
            // The bearing force and resistance compared here both come from the governing plate
            // chosen in the bearing check.
            ctx.UnityCheckBearing = ctx.BoltBearingForce / ctx.BoltBearingResistance;
            // Shear and bearing both limit the same shear transfer, so the worse of the two
            // represents shear.
            ctx.UnityCheckShearMax = Math.Max(ctx.UnityCheckShear, ctx.UnityCheckBearing);
        }

        private void InteractionTensionShearExt()
        {
            // The governing shear ratio and the tension ratio are squared and added. For example,
            // 0.6 and 0.5 give 0.36 + 0.25 = 0.61.
            ctx.InteractionTensionShear = Math.Pow(ctx.UnityCheckShearMax, 2) + Math.Pow(ctx.BoltTensionForce / ctx.BoltTensionResistance, 2);
        }

        private void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = new double[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.InteractionTensionShear }.Max();
        }

        private void CheckStatusExt()
        {
            // The comparison is strict, so a unity check of exactly 1.0 fails.
            ctx.CheckStatus = ctx.MaxUnityCheck < 1.0;
        }
    }
}
