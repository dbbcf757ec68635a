using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckCHN.Calculators
{
    /// <summary>
    /// A friction-type high-strength bolt's checks in one load case by GB 50017-2017 11.4.2:
    /// Nvb = 0.9 k nf mu P, Ntb = 0.8 P, and Nv / Nvb + Nt / Ntb &lt;= 1, with P the bolt's pretension.
    /// </summary>
    public class PreBoltCalculatorCHN
    {
        private readonly PreloadedBoltCheckResDataExt ctx;
        private readonly SteelCHN steelSettings;
        private IConnector connector;
        private GenericTable<double> pretensionTable;

        public PreBoltCalculatorCHN(PreloadedBoltCheckResDataExt ctx, SteelCHN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IConnector connector, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes forces, GenericTable<double> pretensionTable)
        {
            this.connector = connector;
            this.pretensionTable = pretensionTable;
            ctx.Id = connector.UniqueId;
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.SlipCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
            ctx.BoltTensionForce = Math.Max(0.0, forces.GetTensionForce());
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(forces);
            ctx.NumberOfShearPlanes = forces.Count;
            ctx.NumberOfFrictionSurfaces = forces.Count;
            ctx.BoltShearForce = ctx.BoltShearForces.Sum();
        }

        public void ExecuteChecks()
        {
            if (!UtilCHN.GetBoltPretensionForce(connector, pretensionTable, out double pretension))
            {
                pretension = ctx.ConnectorTensileArea * UtilCHN.GetBoltTensileStrength(ctx.ConnectorFu) / 0.8;
            }

            ctx.BoltPreloadingForce = pretension;
            ctx.CoeffKh = UtilCHN.GetShearResistanceReductionFactor(connector);
            ctx.BoltShearResistance = 0.9 * ctx.CoeffKh * ctx.NumberOfFrictionSurfaces * ctx.SlipCoeff * pretension;
            ctx.BoltTensionResistance = 0.8 * pretension;
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
            ctx.InteractionTensionShear = ctx.UnityCheckShear + ctx.UnityCheckTension;
            ctx.MaxUnityCheck = ctx.InteractionTensionShear;
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
