using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection.GenericCalculators;
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// A bolt's checks in one load case by EN 1993-1-8 Table 3.4: shear per shear plane
    /// (Fv,Rd = alpha_v fub A / gM2), tension (Ft,Rd = k2 fub As / gM2), punching of the outer plates
    /// (Bp,Rd = 0.6 pi dm tp fu / gM2), bearing on each plate (Fb,Rd = k1 alpha_b fu d t / gM2) and
    /// the interaction of shear and tension (Fv,Ed / Fv,Rd + Ft,Ed / (1.4 Ft,Rd)).
    /// </summary>
    public class BoltCalculatorEN
    {
        /// <summary>k2 for a bolt that is not countersunk.</summary>
        private const double K2 = 0.9;

        /// <summary>
        /// k1 with the edge distance across the force e2 at least 1.5 d0 and the spacing across it at
        /// least 3 d0 (the distances across the force are not in the bearing geometry).
        /// </summary>
        private const double K1 = 2.5;

        /// <summary>dm, the mean of a head's width across flats (1.5 d) and across corners (1.73 d).</summary>
        private const double HeadDimensionFactor = 1.616;

        private readonly BoltCheckResDataExt ctx;
        private readonly SteelEN steelSettings;
        private IConnector connector;
        private IList<IOpenConnectorGridPart> plates;
        private IList<double> endDistances;
        private IList<double> spacings;
        private BoltInternalForcesShearPlanes forces;

        public BoltCalculatorEN(BoltCheckResDataExt ctx, SteelEN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        /// <summary>
        /// Takes the bolt, the plates it passes through (in order), its forces in each shear plane,
        /// its system and its end distances (e1, as 038's EN bearing calculator corrects them for the
        /// hole's clearance) and spacings (p1) in the direction of its shear.
        /// </summary>
        public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> plates, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes forces, IMatrix44 lcs, IOpenConnectorGrid grid, IList<double> endDistances, IList<double> spacings)
        {
            this.connector = connector;
            this.plates = plates;
            this.forces = forces;
            this.endDistances = endDistances;
            this.spacings = spacings;

            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.BoreHoleDiameter = connector.Properties.BoreHole;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorFy = connector.Properties.fy;
            ctx.ShearPlaneThread = grid?.ShearPlaneThread ?? true;
            ctx.Gamma_M2_EN = steelSettings.Calculation.Analysis.CodeFactors.GammaM2;
            ctx.NumberOfShearPlanes = Math.Max(1, forces.Count);
            ctx.BoltTensionForce = Math.Max(0.0, forces.GetTensionForce());
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
            ctx.BoltShearForce = ctx.BoltShearForces.DefaultIfEmpty(0.0).Max();
            ctx.ShearForcesInShearPlanes = CalculatorUtil.GetShearForcesInShearPlanes(lcs, forces);
            ctx.EdgeDistances = endDistances ?? new List<double>();
            ctx.InterDistances = spacings ?? new List<double>();
        }

        public void ExecuteChecks()
        {
            TensionAndPunching();
            Shear();
            Bearing();
            ctx.InteractionTensionShear = ctx.UnityCheckShearMax + ctx.BoltTensionForce / (1.4 * ctx.BoltTensionResistance);
            ctx.MaxUnityCheck = new[] { ctx.UnityCheckTension, ctx.UnityCheckShearMax, ctx.UnityCheckBearing, ctx.InteractionTensionShear }.Max();
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }

        private void TensionAndPunching()
        {
            ctx.K2_EN = K2;
            ctx.BoltTensionResistance = K2 * ctx.ConnectorFu * ctx.ConnectorTensileArea / ctx.Gamma_M2_EN;

            // The head and the nut bear on the outer plates; the thinner one governs.
            IOpenPlate outer = new[] { plates.First().Plate, plates.Last().Plate }.OrderBy(p => p.Thickness).First();
            ctx.BoltHeadOrNutDimension = HeadDimensionFactor * ctx.ConnectorDiameter;
            ctx.PlateThicknessForPunching = outer.Thickness;
            ctx.PlateFuForPunching = Fu(outer);
            ctx.BoltPunchingResistance = 0.6 * Math.PI * ctx.BoltHeadOrNutDimension * ctx.PlateThicknessForPunching * ctx.PlateFuForPunching / ctx.Gamma_M2_EN;
            ctx.UnityCheckTension = ctx.BoltTensionForce / Math.Min(ctx.BoltTensionResistance, ctx.BoltPunchingResistance);
        }

        private void Shear()
        {
            ctx.Alpha_v_EN = GenericCalculatorEN.GetAlphaV(connector.Properties.GradeName, ctx.ShearPlaneThread);
            ctx.ConnectorShearArea = GenericCalculatorEN.GetShearArea(ctx.ConnectorTensileArea, ctx.ConnectorGrossArea, ctx.ShearPlaneThread);
            ctx.Beta_p_EN = 1.0;
            ctx.BoltShearResistance = GenericCalculatorEN.BoltShearResistance(ctx.ConnectorTensileArea, ctx.ConnectorGrossArea, ctx.ConnectorFu, ctx.Gamma_M2_EN, ctx.ShearPlaneThread, connector.Properties.GradeName, ctx.Beta_p_EN);
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
            ctx.UnityCheckShearMax = ctx.UnityCheckShear;
        }

        /// <summary>
        /// Each plate bears the difference of the shear of the planes on its two sides (the outer
        /// plates the shear of their one plane), against Fb,Rd with alpha_b = min(e1 / 3 d0,
        /// p1 / 3 d0 - 1/4, fub / fu, 1); without bearing geometry the end distances do not reduce it.
        /// </summary>
        private void Bearing()
        {
            IList<double> bearForces = CalculatorUtil.CalculateBearForces(forces.ToList<IInternalForce>());
            double d0 = ctx.BoreHoleDiameter;
            ctx.BoltBearingResistancesByPlateID = new Dictionary<int, double>();
            ctx.K1_EN = K1;
            ctx.UnityCheckBearing = 0.0;
            for (int i = 0; i < plates.Count; i++)
            {
                IOpenPlate plate = plates[i].Plate;
                double fu = Fu(plate);
                double alphaD = 1.0;
                double e1 = Pick(endDistances, i);
                double p1 = Pick(spacings, i);
                if (!double.IsNaN(e1))
                {
                    alphaD = Math.Min(alphaD, e1 / (3.0 * d0));
                }
                if (!double.IsNaN(p1) && p1 > 0.0)
                {
                    alphaD = Math.Min(alphaD, p1 / (3.0 * d0) - 0.25);
                }

                double alphaB = Math.Min(Math.Min(alphaD, ctx.ConnectorFu / fu), 1.0);
                double resistance = K1 * alphaB * fu * ctx.ConnectorDiameter * plate.Thickness / ctx.Gamma_M2_EN;
                ctx.BoltBearingResistancesByPlateID[plate.UniqueId] = resistance;
                double force = i < bearForces.Count ? bearForces[i] : 0.0;
                double uc = force / resistance;
                if (uc >= ctx.UnityCheckBearing)
                {
                    ctx.UnityCheckBearing = uc;
                    ctx.BoltBearingResistance = resistance;
                    ctx.BoltBearingForce = force;
                    ctx.Alpha_b_EN = alphaB;
                    ctx.Distance_e1_EN = e1;
                    ctx.Spacing_p1_EN = p1;
                    ctx.CriticalPlateThickness = plate.Thickness;
                    ctx.CriticalPlateBearingStrength = fu;
                }
            }
        }

        private static double Pick(IList<double> values, int index)
        {
            if (values == null || values.Count == 0)
            {
                return double.NaN;
            }
            return index < values.Count ? values[index] : values.Min();
        }

        private static double Fu(IOpenPlate plate)
        {
            return plate.Material is IMatSteel steel ? steel.GetFu(plate.Thickness) : 0.0;
        }
    }
}
