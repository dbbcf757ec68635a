using System;
using System.Collections.Generic;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Check.Helpers;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// The concrete under a base plate in one load case by EN 1993-1-8 6.2.5: the average contact
    /// stress against fjd = beta_j alpha fcd, where fcd = alpha_cc fck / gamma_c and
    /// alpha = min(sqrt(Ac1 / Ac0), 3) by EN 1992-1-1 6.7 (Ac0 the contact area, Ac1 the supporting one).
    /// </summary>
    public class ConcreteBlockCalculatorEN
    {
        private readonly ConcreteBlockCheckResDataExt ctx;
        private readonly SteelEN steelSettings;

        public ConcreteBlockCalculatorEN(ConcreteBlockCheckResDataExt ctx, SteelEN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IConcreteBlock block, ConcreteBlockStressData stressData, KeyValuePair<int, string> loadCase)
        {
            ctx.Id = block.UniqueId;
            ctx.Name = block.Name;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.Nsd = stressData.NormalForceResultant;
            ctx.Aeff = stressData.StressArea;
            ctx.Aeff2 = stressData.SupportingArea;
            ctx.Fck = block.Material.Fc;
            ctx.GammaC = steelSettings.Calculation.Analysis.CodeFactors.GammaC;
            ctx.AlphaCC = steelSettings.Calculation.Analysis.CodeFactors.AlphaCC;
            ctx.Betaj = steelSettings.Calculation.Analysis.ConcreteBlock.Betaj;
        }

        public void ExecuteChecks()
        {
            if (!ConcreteBlockCheckResultsHelper.HasConcreteBlockZeroStressAreas(ctx))
            {
                ctx.Fc = ctx.AlphaCC * ctx.Fck / ctx.GammaC;
                ctx.Kj = Math.Min(Math.Sqrt(ctx.Aeff2 / ctx.Aeff), 3.0);
                ctx.Fjd = ctx.Betaj * ctx.Kj * ctx.Fc;
                ctx.CrtBearingStrength = ctx.Fjd;
                ctx.AverageStress = ctx.Nsd / ctx.Aeff;
                ctx.UnityCheckStress = ctx.AverageStress / ctx.Fjd;
                ctx.MaxUnityCheck = ctx.UnityCheckStress;
            }

            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
