/*
 * Checks the slip resistance of one preloaded bolt in one load case. Initialize copies the
 * identity, forces, bolt geometry and strength, a caller-supplied slip factor, the service factor
 * and the friction coefficient into ctx. It then derives the tightening coefficient and must run
 * before ExecuteChecks. ExecuteChecks computes the preload and slip resistance, reducing it when
 * the bolt is in tension, then the shear ratio and the status. Unlike the other calculators here,
 * passing needs a ratio strictly below 1.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck;
using ISharedSettings = PrideZa.ConnectionBasicTypes.SharedSettings;

namespace PrideZa.ConnectionCheckSNIP
{
	public class PreBoltCalculatorSNIP
	{
		private readonly PreloadedBoltCheckResDataExt ctx;
		private readonly ISharedSettings.Models.SteelRU steelSettings;

		public PreBoltCalculatorSNIP(PreloadedBoltCheckResDataExt ctx, ISharedSettings.Models.SteelRU steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx);
			ArgumentNullException.ThrowIfNull(steelSettings);

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		public void Initialize(IConnector connector, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes, double gammaB_SNIP)
		{
			ctx.Id = connector.UniqueId;
			ctx.Name = $"{ConnectionBasicConstants.BoltLabel}{connector.UniqueId}";
			ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;
			ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
			// The largest shear among the shear planes is checked.
			ctx.BoltShearForce = ctx.BoltShearForces.Max();
			ctx.ConnectorFu = connector.Properties.fu;
			ctx.ConnectorTensileArea = connector.Properties.ConnectorTensileArea;
			ctx.ConnectorBoreHole = connector.Properties.BoreHole;
			ctx.ConnectorDiameter = connector.Properties.Diameter;
			ctx.SlipGammaB_SNIP = gammaB_SNIP;
			ctx.PhiBoltTensionShear = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;
			ctx.SlipResistanceCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
			ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
			GetFactors();
		}

		private void GetFactors()
		{
			// The coefficient depends on hole clearance, bore hole minus diameter; for example, 23
			// − 20 = 3.
			ctx.SlipGammaH_SNIP = UtilSNIP.GetBoltTighteningCoeff(ctx.ConnectorBoreHole - ctx.ConnectorDiameter, steelSettings.Calculation.Analysis.AnalysisGeneral.PreloadedBoltsLoadType, ctx.SlipResistanceCoeff);
		}

		public void ExecuteChecks()
		{
			BoltShearResistanceCheck();
			UnityCheckShearExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		public void BoltShearResistanceCheck()
		{
			ctx.DesignPreloadStrength = CalculatorGeneral.GetPreloadedForce(ctx.ConnectorFu);
			// The preload force is the design preload strength times the tensile area.
			ctx.BoltPreloadedForce = ctx.DesignPreloadStrength * ctx.ConnectorTensileArea;
			// The single-plane slip force is the preload times the friction coefficient, divided
			// by the tightening coefficient.
			ctx.Qbh = ctx.DesignPreloadStrength * ctx.ConnectorTensileArea * ctx.SlipResistanceCoeff / ctx.SlipGammaH_SNIP;

			if (ctx.BoltTensionForce > 0)
			{
				// Tension lowers the slip factor linearly. For example, 1.0 with tension at half
				// the preload becomes 0.5. The floor is zero, so tension above the preload leaves
				// no resistance and the check fails.
				ctx.SlipGammaBtens_SNIP = Math.Max(ctx.SlipGammaB_SNIP * (1 - (ctx.BoltTensionForce / ctx.BoltPreloadedForce)), 0);
				ctx.BoltShearResistance = ctx.Qbh * ctx.SlipGammaBtens_SNIP * ctx.PhiBoltTensionShear;
			}
			else
			{
				// Zero or compressive tension keeps the full slip factor.
				ctx.BoltShearResistance = ctx.Qbh * ctx.SlipGammaB_SNIP * ctx.PhiBoltTensionShear;
			}
		}

		public void UnityCheckShearExt()
		{
			ctx.UnityCheckShear = ctx.BoltShearForce / ctx.BoltShearResistance;
		}

		public void MaxUnityCheckExt()
		{
			ctx.MaxUnityCheck = ctx.UnityCheckShear;
		}

		public void CheckStatusExt()
		{
			// Strict comparison: a ratio of exactly 1 fails here, but passes in the other
			// calculators.
			ctx.CheckStatus = ctx.MaxUnityCheck < 1;
		}
	}
}
