using System;
using System.Collections.Generic;
using CI.Geometry3D;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;

namespace PrideZa.ConnectionCheckAUS
{
	/// <summary>
	/// Concrete bearing under the base plate, comparing average contact stress with the enhanced
	/// bearing strength.
	/// </summary>
	public class ConcreteBlockCalculatorAUS
	{
		readonly ConcreteBlockCheckResDataExt ctx;
		private readonly SteelAUS steelSettings;

		public ConcreteBlockCalculatorAUS(ConcreteBlockCheckResDataExt ctx, SteelAUS steelSettings)
		{
			ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
			ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));

			this.ctx = ctx;
			this.steelSettings = steelSettings;
		}

		/// <summary>
		/// Initialize the load case, crtblock, crtStressData
		/// </summary>
		public void Initialize(IConcreteBlock crtBlock, ConcreteBlockStressData crtStressData, KeyValuePair<int, string> lc)
		{
			ctx.Id = crtBlock.UniqueId;
			ctx.Name = crtBlock.Name;
			ctx.LoadCaseId = lc.Key;
			ctx.LoadCase = lc.Value;
			ctx.Name = crtBlock.Name;

			ctx.Nsd = crtStressData.NormalForceResultant;
			ctx.Aeff = crtStressData.StressArea;
			ctx.Aeff2 = crtStressData.SupportingArea;
			ctx.Fck = crtBlock.Material.Fc;

			GetFactors();
		}

		/// <summary> 
		/// Returns safety factors for given material, AS and project
		/// </summary>
		void GetFactors()
		{
			ctx.PhiCrt = steelSettings.Calculation.Analysis.CodeFactors.ConcreteInBearing;
		}

		void CalculateConcreteBlockBearingStrength()
		{
			// Enhancement from the supporting-to-loaded area ratio, capped by FckExt2. Example: an
			// area ratio of 4 gives 1.8 * Fck, just reaching the cap.
			ctx.FckExt1 = 0.9 * ctx.Fck * Math.Sqrt(ctx.Aeff2 / ctx.Aeff);
			ctx.FckExt2 = 1.8 * ctx.Fck;
			ctx.FckExt = Math.Min(ctx.FckExt1, ctx.FckExt2);

			ctx.CrtBearingStrength = ctx.PhiCrt * (ctx.FckExt);
		}
		void CalculateConcreteBlockAverageStress()
		{
			ctx.AverageStress = ctx.Nsd / ctx.Aeff;
		}

		/// <summary>
		/// Run all concrete block checks
		/// </summary>
		public void ExecuteChecks()
		{
			// With zero stress areas these divisions would divide by zero, so they are skipped;
			// MaxUnityCheck then keeps its prior value for the status.
			if (!ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx))
			{
				CalculateConcreteBlockBearingStrength();
				CalculateConcreteBlockAverageStress();
				UnityCheckStress();
				MaxUnityCheckExt();
			}
			CheckStatusExt();
		}

		public void UnityCheckStress()
		{
			ctx.UnityCheckStress = ctx.AverageStress / ctx.CrtBearingStrength;
		}

		/// <summary>
		/// Find Max UnityCheck and assign it to Criticalvalue at the end user can see calculation for critical UnityCheck
		/// </summary>
		public void MaxUnityCheckExt()
		{
			ctx.MaxUnityCheck = ctx.UnityCheckStress;
		}

		/// <summary>
		/// Status true/false if critical check is lower then 1.0
		/// </summary>
		public void CheckStatusExt()
		{
			ctx.CheckStatus = (ctx.MaxUnityCheck > 1) ? false : true;
		}
	}
}
