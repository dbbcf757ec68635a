/*
 * Runs the slip check of one preloaded bolt for one load case and writes the results into a
 * caller-supplied PreloadedBoltCheckResDataExt. Initialize stores the connector and copies the
 * forces, the bolt properties and the friction coefficient from the steel settings. ExecuteChecks
 * then computes the slip resistance from the preload, the shear unity check, the tension-shear
 * interaction, their maximum and the pass flag, in that order, since each step reads what the
 * earlier ones stored.
 */
using CI.Analysis;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.ConnectionCalculator.Helpers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionCheckHK.Calculators
{
    public class PreBoltCalculatorHK
    {
        #region Fields
        private readonly PreloadedBoltCheckResDataExt ctx;
        private readonly SteelHKG steelSettings;
        private IConnector connector;
        #endregion

        #region Constructors
        public PreBoltCalculatorHK(PreloadedBoltCheckResDataExt ctx, SteelHKG steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }
        #endregion

        #region Public Methods
        public void Initialize(IConnector connector, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes)
        {
            this.connector = connector;

            ctx.Id = connector.UniqueId;
            ctx.Name = $"{ConnectionBasicConstants.BoltLabel}{connector.UniqueId}";
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
            ctx.BoltShearForce = ctx.BoltShearForces.Max();
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorBoreHole = connector.Properties.BoreHole;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            // The friction coefficient comes from the analysis settings, not from the connector.
            ctx.SlipResistanceCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
            ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
        }

        /// <summary>
        /// Execute checks.
        /// </summary>
        public void ExecuteChecks()
        {
            this.BoltShearResistanceCheck();
            this.UnityCheckShearExt();
            this.InteractionTensionShearExt();
            this.MaxUnityCheckExt();
            this.CheckStatusExt();
        }

        private bool GetPreloadedForce()
        {
            // The proof load is looked up by bolt assembly name, and the preload is the tensile
            // area times that value, recomputed on each call.
            double Fsr = UtilHK.GetPreBoltMinProofLoad(connector.Properties.BoltAssemblyName);
            ctx.BoltPreloadedForce = ctx.ConnectorTensileArea * Fsr;

            // Returns true, so both callers run their guarded branch.
            return true;
        }

        public void BoltShearResistanceCheck()
        {
            if (this.GetPreloadedForce())
            {
                ctx.PreBoltHoleFactor = UtilHK.GetShearResistanceReductionFactor(this.connector);

                // Slip resistance is 0.9 × hole factor × friction × preload; for example, factor
                // 1, friction 0.35 and preload 100 give 31.5.
                ctx.BoltShearResistance = (9.0 / 10.0) * ctx.PreBoltHoleFactor * ctx.SlipResistanceCoeff * ctx.BoltPreloadedForce;
            }
        }

        public void UnityCheckShearExt()
        {
            // Reads the resistance stored by BoltShearResistanceCheck, which must run first.
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
        }

        public void InteractionTensionShearExt()
        {
            if (this.GetPreloadedForce())
            {
                // Shear ratio plus tension over 0.9 × preload; with the numbers above, shear 15.75
                // and tension 45 give 0.5 + 0.5 = 1.0.
                ctx.InteractionTensionShear = ctx.BoltShearForce / ctx.BoltShearResistance +
                                              ctx.BoltTensionForce / (9.0 / 10.0) / ctx.BoltPreloadedForce;
            }
        }

        public void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = new double[] { ctx.UnityCheckShear, ctx.InteractionTensionShear }.Max();
        }

        public void CheckStatusExt()
        {
            // Passes only when the maximum is strictly below 1.
            ctx.CheckStatus = ctx.MaxUnityCheck < 1 ? true : false;
        }
        #endregion
    }
}
