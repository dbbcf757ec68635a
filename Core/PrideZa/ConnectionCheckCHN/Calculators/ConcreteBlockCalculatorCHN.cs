using System;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckCHN.Calculators
{
    /// <summary>
    /// The concrete under a base plate in one load case by GB 50010 6.6.1: the compression against
    /// 1.35 beta_c beta_l fc Al, beta_l = sqrt(Ab / Al) (Al the contact area, Ab the supporting one),
    /// fc = fck / 1.4, beta_c = 1 up to C50.
    /// </summary>
    public class ConcreteBlockCalculatorCHN
    {
        private readonly ConcreteBlockCheckResDataExt ctx;
        private readonly SteelCHN steelSettings;

        public ConcreteBlockCalculatorCHN(ConcreteBlockCheckResDataExt ctx, SteelCHN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        /// <summary>The anchors in compression bear on the block through the base plate, whose contact stresses already hold their force.</summary>
        public void Initialize(IConcreteBlock block, ConcreteBlockStressData stressData, KeyValuePair<int, string> loadCase, IList<IConnector> connectorsInCompression)
        {
            ctx.Id = block.UniqueId;
            ctx.Name = block.Name;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.Nsd = stressData.NormalForceResultant;
            ctx.Aeff = stressData.StressArea;
            ctx.Aeff2 = stressData.SupportingArea;
            ctx.Fck = block.Material.Fc;
        }

        public void ExecuteChecks()
        {
            if (!ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx))
            {
                ctx.Fc = ctx.Fck / 1.4;
                ctx.BetaC_CHN = 1.0;
                ctx.BetaL_CHN = Math.Sqrt(ctx.Aeff2 / ctx.Aeff);
                ctx.CrtBearingStrength = 1.35 * ctx.BetaC_CHN * ctx.BetaL_CHN * ctx.Fc;
                ctx.AverageStress = ctx.Nsd / ctx.Aeff;
                ctx.UnityCheckStress = ctx.AverageStress / ctx.CrtBearingStrength;
                ctx.MaxUnityCheck = ctx.UnityCheckStress;
            }

            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
