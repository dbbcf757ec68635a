/*
 * Runs the ordinary bolt checks for one connector and load case and writes all inputs and results
 * into a caller-supplied BoltCheckResDataExt. Initialize must run before ExecuteChecks: it keeps
 * the plates, distances and filler plate ids, derives tension, shear and bearing forces from the
 * shear-plane forces, and reads the bolt strengths Pt, Ps and Pbb. ExecuteChecks first computes
 * the tension resistance, the shear resistance (reduced for thick packing) and the per-plate
 * bearing resistances. It then computes the unity checks that read them, their interaction, the
 * maximum and the pass flag. Per-plate bearing results are gathered in two dictionaries keyed by
 * plate id and merged into ctx, so each instance supports a single ExecuteChecks run.
 */
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.Helpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckHK.Calculators
{
    public class BoltCalculatorHK
    {
        #region Fields
        private readonly BoltCheckResDataExt ctx;
        /// <summary>
        /// Bolt-side bearing resistance per plate UniqueId, with an entry for every connected
        /// plate; Add throws if a plate id repeats or if the checks run twice on one instance.
        /// </summary>
        private IDictionary<int, double> BoltBearingResistancesByPlateID { get; } = new Dictionary<int, double>();
        /// <summary>
        /// Connected-part resistance per plate id, only for plates that have a bearing strength, so
        /// it can hold fewer entries than the bolt dictionary.
        /// </summary>
        private IDictionary<int, double> ConPartsBearingResistancesByPlateID { get; } = new Dictionary<int, double>();
        #endregion

        #region Constructors
        public BoltCalculatorHK(BoltCheckResDataExt ctx)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            this.ctx = ctx;
        }
        #endregion

        #region Properties
        private IConnector Connector { get; set; }
        private IList<IOpenConnectorGridPart> AllConnectedPlates { get; set; }
        private IList<double> EdgeDistances { get; set; }
        private IList<double> InterDistances { get; set; }
        /// <summary>
        /// Ids of the plates counted as packing, matched against each plate's UniqueId.
        /// </summary>
        private IList<int> FillerPlatesIDs { get; set; }
        #endregion

        #region Public Methods
        public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> allConnectedPlates, IOpenConnectorGrid connectorGrid, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, IMatrix44 boltLCS, IList<double> edgeDistances, IList<double> interDistances, IConnectorData connectorData)
        {
            this.Connector = connector;
            this.AllConnectedPlates = allConnectedPlates;
            this.EdgeDistances = edgeDistances;
            this.InterDistances = interDistances;
            this.FillerPlatesIDs = connectorData.FillerPlates;

            ctx.Id = connector.UniqueId;
            ctx.Name = $"{ConnectionBasicConstants.BoltLabel}{connector.UniqueId}";
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.BoreHoleDiameter = connector.Properties.BoreHole;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFy = connector.Properties.fy;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
            ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(boltLCS, boltInternalForcesShearPlanes);
            // The governing shear is the largest over the shear planes; the tension-shear
            // interaction uses this value.
            ctx.BoltShearForce = ctx.BoltShearForces.Max();
            // Bearing forces follow the plate order of AllConnectedPlates, and plate i reads
            // BoltBearForces[i].
            ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(boltInternalForcesShearPlanes); 
            ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
            // Decides later whether shear uses the tensile area or the gross area.
            ctx.ShearPlaneThread = connectorGrid.ShearPlaneThread;
            ctx.IsBoltInBending = CalculatorUtil.IsConnectorInCollection(connector, connectorData.ConnectorsInBending);

            // Needs Connector to be set above, since the lookups read its properties.
            this.GetMaterialProperties();
        }

        /// <summary>
        /// Execute checks.
        /// </summary>
        public void ExecuteChecks()
        {
            // Resistances come first, because the unity-check methods below only read what these
            // store.
            this.BoltTensionResistanceCheck();
            this.BoltShearResistanceCheck();
            this.BearingResistanceCheck();

            this.UnityCheckTensionExt();
            this.UnityCheckShearExt();
            this.InteractionTensionShearExt();
            this.MaxUnityCheckExt();
            this.CheckStatusExt();
        }

        private void GetMaterialProperties()
        {
            this.ctx.Pt_HK = UtilHK.GetSpecificBoltMaterialProperty(this.Connector.Properties, "Pt");
            this.ctx.Ps_HK = UtilHK.GetSpecificBoltMaterialProperty(this.Connector.Properties, "Ps");
            this.ctx.Pbb_HK = UtilHK.GetSpecificBoltMaterialProperty(this.Connector.Properties, "Pbb");
        }

        private bool ImplementPlatePackagingReduction()
        {
            // NaN marks that no packing reduction applies.
            ctx.BetaPacking = Double.NaN;
            // The reduction applies only when the summed packing thickness exceeds d/3; for
            // example, d = 24 with 12 of packing gives 12 > 8, so beta = 216 / (192 + 36) ≈ 0.947.
            if (this.GetPackingPlateThickness() && ctx.FillerPlatesPackTh > ctx.ConnectorDiameter / 3)
            {
                // Inside this branch 9d / (8d + 3tp) is already below 1, because tp > d/3 makes 8d
                // + 3tp exceed 9d.
                ctx.BetaPacking = Math.Min(9 * ctx.ConnectorDiameter / (8 * ctx.ConnectorDiameter + 3 * ctx.FillerPlatesPackTh), 1);
                return true;
            }
            return false;
        }

        private bool GetPackingPlateThickness()
        {
            // Plates are matched by UniqueId against the filler plate ids; when nothing matches,
            // the thickness field is left untouched.
            IList<IOpenConnectorGridPart> packingPlates = this.AllConnectedPlates.ToList().FindAll(p => this.FillerPlatesIDs.Contains(p.Plate.UniqueId));

            if (packingPlates != null && packingPlates.Count > 0)
            {
                ctx.FillerPlatesPackTh = packingPlates.Sum(p => p.Plate.Thickness);
                return true;
            }

            return false;
        }

        private void BoltTensionResistanceCheck()
        {
            ctx.BoltTensionResistance = ctx.ConnectorTensileArea * ctx.Pt_HK;
        }

        private void BoltShearResistanceCheck()
        {
            // A shear plane through the thread uses the tensile area; otherwise the gross area is
            // used.
            double tensionOrGrossArea = ctx.ShearPlaneThread ? ctx.ConnectorTensileArea : ctx.ConnectorGrossArea;
            ctx.BoltShearResistance = ctx.Ps_HK * tensionOrGrossArea;

            // Beta is applied only when the reduction branch set it, so the NaN default never
            // reaches the resistance.
            if (this.ImplementPlatePackagingReduction())
                ctx.BoltShearResistance *= ctx.BetaPacking;
        }

        private void BearingResistanceCheck()
        {
            // Both runs fill their per-plate dictionaries before the merge below reads them.
            this.BearingResistanceCheck_Bolt();
            this.BearingResistanceCheck_ConParts();

            // The overall bearing resistance is the lower of the two governing values, which can
            // come from different plates.
            ctx.BoltBearingResistance = Math.Min(ctx.BearingResistance_Bolt, ctx.BearingResistance_ConParts);

            // Pairs the two per-plate dictionaries by plate id.
            foreach (KeyValuePair<int, double> res1 in this.BoltBearingResistancesByPlateID)
            {
                bool hasConParts = this.ConPartsBearingResistancesByPlateID.TryGetValue(res1.Key, out double conPartsRes);

                // A plate without a connected-part entry takes the bolt value.
                if (!hasConParts || res1.Value < conPartsRes)
                {
                    ctx.BoltBearingResistancesByPlateID.Add(res1.Key, res1.Value);
                }
                else
                {
                    // Equal values land here, so a tie stores the connected-part value.
                    ctx.BoltBearingResistancesByPlateID.Add(res1.Key, conPartsRes);
                }
            }
        }

        private void BearingResistanceCheck_Bolt()
        {
            double minUC = double.MaxValue;

            for (int i = 0; i < this.AllConnectedPlates.Count; i++)
            {
                IOpenPlate importedPlate = this.AllConnectedPlates[i].Plate;
                double t = importedPlate.Thickness;

                // EN data: F_bb = pbb * t * d
                double res = ctx.ConnectorDiameter * t * ctx.Pbb_HK;

                // Recorded for every plate before the governing test, so the merge sees all
                // plates.
                this.BoltBearingResistancesByPlateID.Add(importedPlate.UniqueId, res);

                // use the most critical result
                if (res / ctx.BoltBearForces[i] < minUC || minUC == double.MaxValue)
                {
                    // A lower resistance-to-force ratio means higher use; because minUC starts at
                    // MaxValue, the first plate is always the initial candidate.
                    minUC = res / ctx.BoltBearForces[i];
                    ctx.BearingResistance_Bolt = res;
                    ctx.BearingForce_Bolt = ctx.BoltBearForces[i];
                    ctx.CriticalPlateThickness_Bolt = t;
                    ctx.CriticalBoltBearingStrength = ctx.Pbb_HK;
                }
            }
        }

        private void BearingResistanceCheck_ConParts()
        {
            double minUC = double.MaxValue;

            for (int i = 0; i < this.AllConnectedPlates.Count; i++)
            {
                IOpenPlate connectedPart = this.AllConnectedPlates[i].Plate;
                double t = connectedPart.Thickness;
                // Positive infinity is the fallback for a distance, which makes the edge or pitch
                // term infinite so the Min drops it.
                double e1 = CalculatorUtil.GetListValueSafe(this.EdgeDistances, i, Double.PositiveInfinity);
                double p1 = CalculatorUtil.GetListValueSafe(this.InterDistances, i, Double.PositiveInfinity);

                IMatSteel mat = connectedPart.Material as IMatSteel;
                double fu = mat.fu;
                double fy = mat.fy;

                // Plates without a bearing strength get neither a dictionary entry nor a chance to
                // govern.
                if (UtilHK.GetPlateBearingStrength(mat, out double deltaPlate))
                {
                    double reducedBearingFactor = UtilHK.GetBearingResistanceReductionFactor(this.Connector, connectedPart);

                    double deltaBolt = reducedBearingFactor * ctx.ConnectorDiameter * t * deltaPlate;
                    double deltaBoltSlotted = 0.5 * reducedBearingFactor * e1 * t * deltaPlate;

                    double deltaConnection = Math.Min(1.5 * p1 * t * fu, 2 * ctx.ConnectorDiameter * t * ctx.ConnectorFu);
                    // For example, factor 1, d = 20, t = 10, plate strength 0.5, e1 = 30, p1 = 60,
                    // plate fu 0.4 and bolt fu 0.8 give 100, 75 and min(360, 320), so res = 75.
                    double res = new double[] { deltaBolt, deltaBoltSlotted, deltaConnection }.Min();

                    // Added only for plates with a bearing strength; the merge falls back to the
                    // bolt value for the other plates.
                    this.ConPartsBearingResistancesByPlateID.Add(connectedPart.UniqueId, res);

                    // use the most critical result
                    if (res / ctx.BoltBearForces[i] < minUC || minUC == double.MaxValue)
                    {
                        minUC = res / ctx.BoltBearForces[i];
                        ctx.BearingResistance_ConParts = res;
                        ctx.BoltMinEdgeDist = e1;
                        ctx.BoltMinInterDist = p1;
                        ctx.BearingForce_ConParts = ctx.BoltBearForces[i];
                        ctx.CriticalPlateThickness_ConParts = t;
                        ctx.CriticalPlateTensileStrength = fu;
                        ctx.CriticalPlateYieldStrength = fy;
                        ctx.CriticalPlateBearingStrength_ConParts = deltaPlate;
                        ctx.BoltHoleBearResRedFactor = reducedBearingFactor;
                    }
                }
            }
        }

        private void UnityCheckTensionExt()
        {
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
        }

        private void UnityCheckShearExt()
        {
            // The largest plane shear divided by the shear resistance; this is the same maximum as
            // BoltShearForce.
            ctx.UnityCheckShear = ctx.BoltShearForces.Max() / ctx.BoltShearResistance;

            ctx.UnityCheckBearing_Bolt = ctx.BearingForce_Bolt / ctx.BearingResistance_Bolt;
            ctx.UnityCheckBearing_ConParts = ctx.BearingForce_ConParts / ctx.BearingResistance_ConParts;
            // Shear and both bearing checks are folded into one shear-side figure for the overall
            // maximum.
            ctx.UnityCheckShearMax = new double[] { ctx.UnityCheckShear, ctx.UnityCheckBearing_Bolt, ctx.UnityCheckBearing_ConParts }.Max();
        }

        private void InteractionTensionShearExt()
        {
            // Both ratios are divided by 1.4 and summed, so the result reaches 1 when the plain
            // ratios add up to 1.4; for example, 0.7 and 0.7 give 0.5 + 0.5 = 1.0.
            ctx.InteractionTensionShear = ctx.BoltShearForce / 1.4 / ctx.BoltShearResistance +
                                          ctx.BoltTensionForce / 1.4 / ctx.BoltTensionResistance;
        }

        private void MaxUnityCheckExt()
        {
            // Governing value across tension, the shear-side maximum and the interaction.
            ctx.MaxUnityCheck = new double[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.InteractionTensionShear }.Max();
        }

        private void CheckStatusExt()
        {
            // Passes only when the maximum is strictly below 1; exactly 1 fails, and a NaN maximum
            // also fails because the comparison is false.
            ctx.CheckStatus = ctx.MaxUnityCheck < 1 ? true : false;
        }
        #endregion
    }
}
