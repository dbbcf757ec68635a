/*
 * Computes the bearing check of one anchor for one load case and writes every input and result
 * into a caller-supplied AnchorCheckResDataExt. Initialize must run first: it copies connector
 * properties and per-plate bearing forces into ctx, and it keeps the connector, connected plates
 * and distance lists that the checks read. ExecuteChecks then finds, for each connected plate, the
 * bearing resistance of the anchor and of the connected part. For each side it keeps the plate
 * with the lowest resistance-to-force ratio, and then it takes the smaller of the two resistances.
 * The unity check divides the force of the governing side by that minimum.
 */
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.Helpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Anchors;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using System;
using System.Collections.Generic;
using System.Linq;
using Material = CI.StructModel.Libraries.Material;

namespace PrideZa.ConnectionCheckHK.Calculators
{
    public class AnchorCalculatorHK : IAnchorCalculator
    {
        #region Fields
        /// <summary>
        /// Result object supplied by the caller; every computed value is written here rather than
        /// returned.
        /// </summary>
        private readonly AnchorCheckResDataExt ctx;
        private IConnector connector;
        private IList<IOpenConnectorGridPart> allConnectedPlates;
        /// <summary>
        /// Edge and inter distances are read by plate index, in step with allConnectedPlates.
        /// </summary>
        private IList<double> edgeDistances;
        private IList<double> interDistances;
        #endregion

        #region Constructors
        public AnchorCalculatorHK(AnchorCheckResDataExt ctx)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            this.ctx = ctx;
        }
        #endregion

        #region Public Methods
        public void Initialize(IConnector connector, IOpenAnchorGrid fanchorGrid, IList<IOpenConnectorGridPart> allConnectedPlates, IList<double> edgeDistances, IList<double> interDistances, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes anchorBoltInternalForcesShearPlanes)
        {
            // Marks the shared result type as an anchor result.
            ctx.Anchor = true;
            ctx.Id = connector.UniqueId;
            ctx.Name = $"{ConnectionBasicConstants.AnchorLabel}{connector.UniqueId}";
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            // One entry per shear plane in the force collection.
            ctx.NumberOfShearPlanes = anchorBoltInternalForcesShearPlanes.Count;
            ctx.ConnectorFu = connector.Properties.fu;
            // Yield strength is resolved from the anchor grid together with the connector, unlike
            // fu, which is read straight from the connector properties.
            ctx.ConnectorFy = CalculatorUtil.GetAnchorYieldStrength(fanchorGrid, connector);
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.BoreHoleDiameter = connector.Properties.BoreHole;
            // Bearing forces are indexed like allConnectedPlates; the checks read
            // BoltBearForces[i] for plate i, so there must be at least as many forces as plates.
            ctx.BoltBearForces = CalculatorUtil.CalculateBearForces(anchorBoltInternalForcesShearPlanes);

            this.connector = connector;
            this.allConnectedPlates = allConnectedPlates;
            this.edgeDistances = edgeDistances;
            this.interDistances = interDistances;

            // Must follow the assignment of this.connector, since the lookup reads its properties.
            this.GetMaterialProperties();
        }

        private void GetMaterialProperties()
        {
            // Bolt bearing strength is looked up by the key Pbb in the connector's properties.
            this.ctx.Pbb_HK = UtilHK.GetSpecificBoltMaterialProperty(this.connector.Properties, "Pbb");
        }

        /// <summary>
        /// Execute checks.
        /// </summary>
        public void ExecuteChecks()
        {
            // Order matters: the unity check reads the resistances and forces that the bearing
            // check stores.
            this.AnchorBearingResistanceCheck();
            this.UnityCheckSBearing();
        }

        public void AnchorBearingResistanceCheck()
        {
            BearingResistanceCheck_Anchor();
            BearingResistanceCheck_ConParts();

            // Both side checks must have run first; with no connected plates neither sets its
            // resistance, and this Min uses whatever ctx already held.
            ctx.BearingResistance = Math.Min(ctx.BearingResistance_Anchor, ctx.BearingResistance_ConParts);
        }

        public void BearingResistanceCheck_Anchor()
        {
            double minUC = double.MaxValue;
            

            for (int i = 0; i < allConnectedPlates.Count; i++)
            {
                // Resistance is d × t × Pbb; for example d = 20, t = 10 and Pbb = 0.9 give 180.
                double t = allConnectedPlates[i].Plate.Thickness;
                // EN date: F_bb = pbb * t * d
                double res = ctx.ConnectorDiameter * t * ctx.Pbb_HK;

                // use the most critical result
                if (res / ctx.BoltBearForces[i] < minUC || minUC == double.MaxValue)
                {
                    // A lower resistance-to-force ratio means higher use, so the kept plate is the
                    // governing one, and the first plate is always taken because minUC starts at
                    // MaxValue; for example, ratios 180/60 = 3 and then 120/60 = 2 keep the second
                    // plate.
                    minUC = res / ctx.BoltBearForces[i];
                    ctx.BearingResistance_Anchor = res;
                    ctx.BearingForce_Anhor = ctx.BoltBearForces[i];
                    ctx.CriticalPlateThickness_Anchor = t;
                    ctx.CriticalPlateBearingStrength = ctx.Pbb_HK;
                }
            }
        }

        public void BearingResistanceCheck_ConParts()
        {
            double minUC = double.MaxValue;
            

            for (int i = 0; i < allConnectedPlates.Count; i++)
            {
                IOpenPlate plate = allConnectedPlates[i].Plate;
                double t = plate.Thickness;
                // Positive infinity is the fallback value for a distance; an infinite e or p makes
                // its term infinite, so the Min below ignores it.
                double e = CalculatorUtil.GetListValueSafe(edgeDistances, i, double.PositiveInfinity);
                double p = CalculatorUtil.GetListValueSafe(interDistances, i, double.PositiveInfinity);

                IMatSteel mat = plate.Material as IMatSteel;
                double fu = mat.fu;
                double fy = mat.fy;

                // Plates that get no bearing strength here are skipped and cannot govern.
                if (UtilHK.GetPlateBearingStrength(mat, out double deltaPlate))
                {
                    double reducedBearingFactor = UtilHK.GetBearingResistanceReductionFactor(this.connector, plate);

                    double deltaBolt = reducedBearingFactor * ctx.ConnectorDiameter * t * deltaPlate;

                    double deltaBoltSlotted = 0.5 * reducedBearingFactor * e * t * deltaPlate;

                    double deltaConnection = Math.Min(1.5 * p * t * fu, 2 * ctx.ConnectorDiameter * t * ctx.ConnectorFu);
                    // Smallest of three limits: with factor 1, d = 20, t = 10, plate strength 0.5,
                    // e = 30, p = 60, plate fu 0.4 and connector fu 0.8, the terms are 100, 75 and
                    // min(360, 320) = 320, so res = 75.
                    double res = new double[] { deltaBolt, deltaBoltSlotted, deltaConnection }.Min();

                    // use the most critical result
                    if (res / ctx.BoltBearForces[i] < minUC || minUC == double.MaxValue)
                    {
                        // Stores the governing plate's inputs so the result shows what produced
                        // the minimum.
                        minUC = res / ctx.BoltBearForces[i];
                        ctx.BearingResistance_ConParts = res;
                        ctx.BoltMinEdgeDist = e;
                        ctx.BoltMinInterDist = p;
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

        /// <summary>
        /// When the two resistances are equal, the anchor-side force is used.
        /// </summary>
        public void UnityCheckSBearing()
        {
            // The force is the one belonging to the governing resistance, divided by the overall
            // minimum resistance.
            ctx.UnityCheckBearing = (ctx.BearingResistance_ConParts < ctx.BearingResistance_Anchor ? ctx.BearingForce_ConParts : ctx.BearingForce_Anhor) / ctx.BearingResistance;
        }
        #endregion
    }
}
