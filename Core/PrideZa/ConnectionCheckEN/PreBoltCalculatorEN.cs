using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.Material;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// A preloaded bolt's checks in one load case by EN 1993-1-8 3.9 (category C): the preload
    /// Fp,C = 0.7 fub As, the slip resistance Fs,Rd = ks n mu (Fp,C - 0.8 Ft,Ed) / gM3 of its n
    /// friction surfaces against the shear it carries, and its tension against Ft,Rd and punching.
    /// </summary>
    public class PreBoltCalculatorEN
    {
        private readonly PreloadedBoltCheckResDataExt ctx;
        private readonly SteelEN steelSettings;
        private IList<IOpenConnectorGridPart> plates;
        private IConnector connector;

        public PreBoltCalculatorEN(PreloadedBoltCheckResDataExt ctx, SteelEN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IConnector connector, IList<IOpenConnectorGridPart> plates, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes forces)
        {
            this.connector = connector;
            this.plates = plates;
            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.ConnectorBoreHole = connector.Properties.BoreHole;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorFy = connector.Properties.fy;
            ctx.Gamma_M2_EN = steelSettings.Calculation.Analysis.CodeFactors.GammaM2;
            ctx.Gamma_M3_EN = steelSettings.Calculation.Analysis.CodeFactors.GammaM3;
            ctx.SlipCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
            ctx.BoltTensionForce = Math.Max(0.0, forces.GetTensionForce());
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
            ctx.NumberOfShearPlanes = Math.Max(1, forces.Count);
            ctx.NumberOfFrictionSurfaces = ctx.NumberOfShearPlanes;
            // The bolt carries the shear of all its friction surfaces.
            ctx.BoltShearForce = ctx.BoltShearForces.Sum();
        }

        public void ExecuteChecks()
        {
            // ks (EN 1993-1-8 Table 3.6): 1.0 in normal holes, 0.63 in slotted ones.
            ctx.IsAnyHoleSlotted = plates.Any(p => connector.GetSlottedHoleByPlateId(p.Plate.UniqueId).IsSlottedHole());
            ctx.Ks_EN = ctx.IsAnyHoleSlotted ? 0.63 : 1.0;
            ctx.BoltPreloadingForce = 0.7 * ctx.ConnectorFu * ctx.ConnectorTensileArea;
            ctx.SlipResistanceCoeff = ctx.Ks_EN * ctx.NumberOfFrictionSurfaces * ctx.SlipCoeff / ctx.Gamma_M3_EN;
            ctx.BoltShearResistance = Math.Max(0.0, ctx.SlipResistanceCoeff * (ctx.BoltPreloadingForce - 0.8 * ctx.BoltTensionForce));
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;

            ctx.K2_EN = 0.9;
            ctx.BoltTensionResistance = ctx.K2_EN * ctx.ConnectorFu * ctx.ConnectorTensileArea / ctx.Gamma_M2_EN;
            IOpenPlate outer = new[] { plates.First().Plate, plates.Last().Plate }.OrderBy(p => p.Thickness).First();
            ctx.BoltHeadOrNutDimension = 1.616 * ctx.ConnectorDiameter;
            ctx.PlateThicknessForPunching = outer.Thickness;
            ctx.PlateFuForPunching = outer.Material is IMatSteel steel ? steel.GetFu(outer.Thickness) : 0.0;
            ctx.BoltPunchingResistance = 0.6 * Math.PI * ctx.BoltHeadOrNutDimension * ctx.PlateThicknessForPunching * ctx.PlateFuForPunching / ctx.Gamma_M2_EN;
            ctx.UnityCheckTension = ctx.BoltTensionForce / Math.Min(ctx.BoltTensionResistance, ctx.BoltPunchingResistance);

            // Category C: the slip check takes the tension in already (Fp,C - 0.8 Ft,Ed).
            ctx.InteractionTensionShear = ctx.UnityCheckShear;
            ctx.MaxUnityCheck = Math.Max(ctx.UnityCheckShear, ctx.UnityCheckTension);
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
