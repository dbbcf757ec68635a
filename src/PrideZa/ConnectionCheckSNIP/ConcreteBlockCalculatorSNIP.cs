/*
 * Checks the concrete under a base plate for bearing in one load case. Initialize copies the block
 * identity, normal force, stressed and supporting areas and concrete strength into ctx, then
 * derives the code factors from them. ExecuteChecks computes capacity, average stress and ratios
 * only when the helper finds no zero stress areas. Otherwise it sets the status from whatever
 * MaxUnityCheck ctx already holds.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;

namespace PrideZa.ConnectionCheckSNIP
{
	public class ConcreteBlockCalculatorSNIP
	{
		private readonly ConcreteBlockCheckResDataExt ctx;

		public ConcreteBlockCalculatorSNIP(ConcreteBlockCheckResDataExt ctx)
		{
			ArgumentNullException.ThrowIfNull(ctx);

			this.ctx = ctx;
		}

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

		private void GetFactors()
		{
			ctx.Psi_SNIP = 0.75;
			ctx.GammaB_SNIP = 1.3;
			// The area factor is 0.8·√(Aeff2/Aeff), clamped to [1, 2.5]. For example, a ratio of 4
			// gives 1.6, and equal areas give 0.8, which is raised to 1.
			ctx.PhiB_SNIP = 0.8 * (Math.Sqrt(ctx.Aeff2 / ctx.Aeff));
			ctx.PhiB_SNIP = Math.Max(ctx.PhiB_SNIP, 1);
			ctx.PhiB_SNIP = Math.Min(ctx.PhiB_SNIP, 2.5);
		}

		private void CalculateConcreteBlockBearingStrength()
		{
			ctx.FckFactored = ctx.Fck / ctx.GammaB_SNIP;
			ctx.FckExt = ctx.PhiB_SNIP * ctx.FckFactored;
			// For example, Fck 13 / 1.3 = 10, × 1.6 = 16, × 0.75 = 12, then multiplied by Aeff.
			ctx.CrtBearingStrength = ctx.Psi_SNIP * ctx.FckExt * ctx.Aeff;
		}

		private void CalculateConcreteBlockAverageStress()
		{
			ctx.AverageStress = ctx.Nsd / ctx.Aeff;
		}

		public void ExecuteChecks()
		{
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
			// This compares the force with the capacity directly; AverageStress is computed for
			// reporting and is not used here.
			ctx.UnityCheckStress = ctx.Nsd / ctx.CrtBearingStrength;
		}

		public void MaxUnityCheckExt()
		{
			ctx.MaxUnityCheck = ctx.UnityCheckStress;
		}

		public void CheckStatusExt()
		{
			ctx.CheckStatus = ctx.MaxUnityCheck <= 1;
		}
	}
}
