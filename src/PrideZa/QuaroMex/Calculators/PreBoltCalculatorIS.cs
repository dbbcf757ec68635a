using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;
using System.Linq;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using System;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.QuaroMex.Calculators
{
    /// <summary>
    /// Class PreBoltCalculatorIS - This class is used for performing IS (Indian Standard) calculations for pre-loaded bolts.
    /// </summary>
    public class PreBoltCalculatorIS
    {
        /// <summary>
        /// Computes the slip-critical resistance of one preloaded bolt for one load case.
        /// Initialize must be called before ExecuteChecks, because GetCoeffKh reads the stored
        /// connector.
        /// </summary>
        private readonly PreloadedBoltCheckResDataExt ctx;
        private readonly SteelIND steelSettings;
        private IConnector connector;

        /// <summary>
        /// Initializes a new instance of the <see cref="PreBoltCalculatorIS"/> class.
        /// </summary>
        /// <param name="ctx">The bolt check results data.</param>
        /// <param name="steelSettings">The steel settings.</param>
        public PreBoltCalculatorIS(PreloadedBoltCheckResDataExt ctx, SteelIND steelSettings)
        {
            System.ArgumentNullException.ThrowIfNull(ctx);
            System.ArgumentNullException.ThrowIfNull(steelSettings);

            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        /// <summary>
        /// Initializes the specified connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="boltInternalForcesShearPlanes">The bolt internal forces shear planes.</param>
        public void Initialize(IConnector connector, System.Collections.Generic.KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes)
        {
            this.connector = connector;
            ctx.Id = connector.UniqueId;            // initialize all the data needed to calculate the pre-loaded bolt
            ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
            ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;

            ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
            ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
            // Max throws when there are no shear planes.
            ctx.BoltShearForce = ctx.BoltShearForces.Max();
            ctx.ConnectorFy = connector.Properties.fy;
            ctx.ConnectorFu = connector.Properties.fu;
            ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
            ctx.ConnectorGrossArea = connector.Properties.ConnectorGrossArea;
            ctx.ConnectorDiameter = connector.Properties.Diameter;
            ctx.SlipResistanceCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
            ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;

            GetFactors();
        }

        /// <summary>
        /// Gets current gamma values
        /// </summary>
        private void GetFactors()
        {
            ctx.GammaMf_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaMf;
            ctx.GammaM0_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
        }

        /// <summary>
        /// Gets the coefficient kh - Describes the factor used to calculate the slip resistance due to bolt hole size.
        /// </summary>
        /// <returns>System.Double.</returns>
        /// <exception cref="ArgumentOutOfRangeException">Unexpected BoltHoleType: {nameof(BoltHoleType)} + {boltHoleType}</exception>
        private double GetCoeffKh()
        {
            double maxHoleFactor = connector.GetMaxSlottedHoleSizeFactor();
            var boltHoleType = UtilIS.GetBoltHoleSizeType(connector, maxHoleFactor);

            // Oversize holes reduce the slip resistance. Any hole type other than the listed ones
            // throws, which stops the whole check.
            return boltHoleType switch
            {
                BoltHoleType.Standard => 1.0,
                BoltHoleType.OversizeRound or BoltHoleType.ShortSlotted => 0.85,
                BoltHoleType.Slotted => 0.7,
                _ => throw new ArgumentOutOfRangeException($"Unexpected {nameof(BoltHoleType)}: {boltHoleType}"),
            };
        }

        /// <summary>
        /// Executes the checks.
        /// </summary>
        public void ExecuteChecks()
        {
            // The preload must be computed first, because the shear resistance is proportional to
            // it.
            GetPreloadedForce();
            BoltTensionResistanceCheck();
            BoltShearResistanceCheck();
            UnityCheckTensionExt();
            UnityCheckShearExt();
            InteractionTensionShearExt();
            MaxUnityCheckExt();
            CheckStatusExt();
        }

        private void GetPreloadedForce()
        {
            // The preload force is considered from the IS 800 - Table 20: Minimum bolt pretension.
            ctx.PreloadingForceProofStress = 0.7 * ctx.ConnectorFu;
            // For example, with fu = 800 MPa and As = 245 mm², the preload is 0.7 * 800 * 245 ≈
            // 137 kN.
            ctx.BoltPreloadedForce = ctx.ConnectorTensileArea * ctx.PreloadingForceProofStress;
        }

        /// <summary>
        /// Bolts the tension resistance check used in IS (based on eurocode).
        /// </summary>
        public void BoltTensionResistanceCheck()
        {
            // In IS, FgM is usually given by manufacturers, or from testing data.  Therefore, added factor gamma M0 is unnecessary.
            ctx.Tnf_IS = Math.Min(0.9 * ctx.ConnectorFu * ctx.ConnectorTensileArea, ctx.ConnectorFy * ctx.ConnectorGrossArea * ctx.GammaMf_IS / ctx.GammaM0_IS);
            // The GammaMf in Tnf_IS cancels here for the yield branch, leaving fy * Agross /
            // GammaM0.
            ctx.BoltTensionResistance = ctx.Tnf_IS / ctx.GammaMf_IS;
        }

        /// <summary>
        /// Bolts the shear resistance check based on eurocode.
        /// </summary>
        public void BoltShearResistanceCheck()
        {
            // This is fixed at one friction interface, whatever NumberOfShearPlanes holds.
            int numberExtraFrictInt = 1;
            ctx.PreBoltHoleFactor = GetCoeffKh();
            // For example, μ = 0.3, kh = 1 and a preload of 137 kN give Vnsf = 41.1 kN before
            // GammaMf is applied.
            ctx.Vnsf_IS = ctx.SlipResistanceCoeff * numberExtraFrictInt * ctx.PreBoltHoleFactor * ctx.BoltPreloadedForce;
            ctx.BoltShearResistance = ctx.Vnsf_IS / ctx.GammaMf_IS;
        }

        /// <summary>
        /// Bolts the tension unity check ext.
        /// </summary>
        public void UnityCheckTensionExt()
        {
            ctx.UnityCheckTension = ctx.BoltTensionForce / ctx.BoltTensionResistance;
        }

        /// <summary>
        /// Bolts the shear unity check ext.
        /// </summary>
        public void UnityCheckShearExt()
        {
            ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
        }

        /// <summary>
        /// Interactions the tension shear ext.
        /// </summary>
        public void InteractionTensionShearExt()
        {
            ctx.InteractionTensionShear = Math.Pow(ctx.BoltShearForce / ctx.BoltShearResistance, 2) + Math.Pow(ctx.BoltTensionForce / ctx.BoltTensionResistance, 2);
        }

        /// <summary>
        /// Maximums the unity check ext.
        /// </summary>
        public void MaxUnityCheckExt()
        {
            ctx.MaxUnityCheck = new[] { ctx.UnityCheckTension, ctx.UnityCheckShear, ctx.InteractionTensionShear }.Max();
        }

        /// <summary>
        /// Checks the status ext.
        /// </summary>
        public void CheckStatusExt()
        {
            // The check passes only when the ratio is strictly below 1.
            ctx.CheckStatus = ctx.MaxUnityCheck < 1.0;
        }
    }
}
