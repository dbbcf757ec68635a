/*
 * Checks a preloaded bolt whose shear is carried by friction between the plies. Initialize records
 * the bolt and load case, reads the slip coefficient and factor, takes the tension and shear-plane
 * forces, the minimum bolt tension Nti and a hole-type coefficient kh. ExecuteChecks computes the
 * shear resistance PhiBoltTensionShear · SlipCoeff · Nti · kh, then the shear ratio, a linear
 * tension and shear interaction, the governing maximum and the status, in that order. Initialize
 * must run before ExecuteChecks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using PrideZa.ConnectionCheckAUS.Utility;

namespace PrideZa.ConnectionCheckAUS
{
	public class PreBoltCalculatorAUS
	{
		private PreloadedBoltCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		public PreBoltCalculatorAUS(PreloadedBoltCheckResDataExt ctx, SteelAUS steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize Connector, connectedplates, connectedmembers
		/// </summary>
		public void Initialize(IConnector connector, KeyValuePair<int, string> loadCase, BoltInternalForcesShearPlanes boltInternalForcesShearPlanes)
		{
			ctx.Id = connector.UniqueId;
			ctx.Name = ConnectionBasicConstants.BoltLabel + connector.UniqueId;
			ctx.BoltAssemblyName = connector.Properties.BoltAssemblyName;
			ctx.LoadCaseId = loadCase.Key;
			ctx.LoadCase = loadCase.Value;

			GetFactors();
			ctx.BoltTensionForce = CalculatorUtil.GetTensionForce(boltInternalForcesShearPlanes);
			ctx.BoltShearForces = CalculatorUtil.CalculateShearForces(boltInternalForcesShearPlanes);
			// The largest shear over the planes governs.
			ctx.BoltShearForce = ctx.BoltShearForces.Max();
			
			ctx.NumberOfShearPlanes = boltInternalForcesShearPlanes.Count;
			ctx.Nti = AUSUtil.GetMinimumPreBoltTension(connector);
			ctx.CoeffKh = GetCoefficientKhAccordingToHolesParemeters(connector);
		}

		/// <summary> 
		/// Returns safety factors for given material, AS and project
		/// </summary>
		void GetFactors()
		{
			ctx.SlipCoeff = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.FrictionCoefficientInSlipResistance;
			ctx.PhiBoltTensionShear = steelSettings.Calculation.Analysis.CodeFactors.PreloadedBolts;
		}
		public void ExecuteChecks()
		{
			BoltShearResistanceCheck();
			UnityCheckShearExt();
			InteractionTensionShearExt();
			MaxUnityCheckExt();
			CheckStatusExt();
		}

		public void BoltShearResistanceCheck()
		{
			// Example: factor 0.7, slip coefficient 0.35, Nti 142e3 and kh 1 give 0.245 · 142e3 =
			// 34,790.
			ctx.BoltShearResistance = ctx.PhiBoltTensionShear * ctx.SlipCoeff * ctx.Nti * ctx.CoeffKh;
		}

		public void UnityCheckShearExt()
		{
			ctx.UnityCheckShear = ctx.BoltShearForces.Max() / ctx.BoltShearResistance;
		}

		public void InteractionTensionShearExt()
		{
			// Linear sum of the tension ratio T / (phi · Nti) and the shear ratio. Example: T 50e3
			// against 99,400 gives 0.503, and V 20e3 against 34,790 gives 0.575; the sum of 1.078
			// fails.
			ctx.InteractionTensionShear = ctx.BoltTensionForce / ctx.PhiBoltTensionShear / ctx.Nti + ctx.BoltShearForces.Max() / ctx.BoltShearResistance;
		}

		public void MaxUnityCheckExt()
		{
			// Because the interaction sum already includes the shear ratio, it is never below
			// UnityCheckShear when the tension force is not negative.
			ctx.MaxUnityCheck = new[] { ctx.UnityCheckShear, ctx.InteractionTensionShear }.Max();
		}

		public void CheckStatusExt()
		{
			//Status true/false if criticalchecks is lower then 1.0
			ctx.CheckStatus = (ctx.MaxUnityCheck > 1) ? false : true;
		}

		/// <summary>
		/// Returns 1.0 unless the largest slotted-hole size factor exceeds 1. Otherwise the slot
		/// length (factor · BoreHole) is compared with max(1.33·d, d + 10 mm): a slot within that
		/// limit gives 0.85, a longer one gives 0.7. Example: d 0.02 gives the limit max(0.0266,
		/// 0.03) = 0.03. A BoreHole of 0.022 with factor 1.3 gives 0.0286, which is within the
		/// limit, so kh is 0.85.
		/// </summary>
		private static double GetCoefficientKhAccordingToHolesParemeters(IConnector connector)
		{
			double khMAx = connector.GetMaxSlottedHoleSizeFactor();
			if (khMAx > 1)
			{
				var a = connector.Properties.BoreHole;
				var d = connector.Properties.Diameter;
				if (khMAx * a <= Math.Max(1.33 * d, d + 10 / 1000.0))
					return 0.850;
				return 0.7;
			}
			return 1.0;
		}
	}
}
