using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckEN
{
    /// <summary>
    /// A fillet weld's check in one load case by the directional method of EN 1993-1-8 4.5.3.2:
    /// in each element sqrt(sigma_perp^2 + 3 (tau_perp^2 + tau_par^2)) &lt;= fu / (beta_w gM2) and
    /// sigma_perp &lt;= 0.9 fu / gM2, with fu and beta_w (Table 4.1) of the weaker joined part.
    /// </summary>
    public class WeldCalculatorEN
    {
        private readonly WeldCheckResDataExt ctx;
        private readonly SteelEN steelSettings;
        private WeldStressValuesElements elements;

        public WeldCalculatorEN(WeldCheckResDataExt ctx, SteelEN steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IOpenWeld weld, WeldStressValuesElements elements, KeyValuePair<int, string> loadCase)
        {
            this.elements = elements;
            ctx.Id = weld.UniqueId;
            ctx.Name = weld.Name;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.WeldType2 = weld.WeldType;
            ctx.MaterialName = weld.Material?.Name;
            ctx.Thickness = CalculatorUtil.GetWeldThickness(weld);
            ctx.Length = weld.Geometry != null ? GeomOperation.GetLength(weld.Geometry.Line1) : elements.Values.Sum(e => e.ElementArea) / ctx.Thickness;
            ctx.LengthElem = elements.Count > 0 ? elements.Values.Max(e => e.ElementArea) / ctx.Thickness : 0.0;
            ctx.FuBaseMetal = CalculatorUtil.GetWeldBaseMetalUltimateStrength(weld);
            ctx.GammaM2 = steelSettings.Calculation.Analysis.CodeFactors.GammaM2;
            ctx.GammaM0 = steelSettings.Calculation.Analysis.CodeFactors.GammaM0;
            ctx.BetaW = BetaW(ctx.FuBaseMetal);
        }

        public void ExecuteChecks()
        {
            ctx.EquivalentStressResistance = ctx.FuBaseMetal / (ctx.BetaW * ctx.GammaM2);
            ctx.SigmaPerpendicularResistance = 0.9 * ctx.FuBaseMetal / ctx.GammaM2;
            ctx.UnityCheckWeld = 0.0;
            ctx.UnityCheckStress = 0.0;
            foreach (WeldStressValuesElement e in elements.Values)
            {
                double equivalent = Math.Sqrt(e.SigmaPerpendicular * e.SigmaPerpendicular + 3.0 * (e.Tauy * e.Tauy + e.Taux * e.Taux));
                double ucEquivalent = equivalent / ctx.EquivalentStressResistance;
                double ucSigma = Math.Abs(e.SigmaPerpendicular) / ctx.SigmaPerpendicularResistance;
                if (Math.Max(ucEquivalent, ucSigma) >= Math.Max(ctx.UnityCheckWeld, ctx.UnityCheckStress))
                {
                    ctx.UnityCheckWeld = ucEquivalent;
                    ctx.UnityCheckStress = ucSigma;
                    ctx.MaxEquivalentStress = equivalent;
                    ctx.SigmaPerpendicular = e.SigmaPerpendicular;
                    ctx.Taux = e.Taux;
                    ctx.Tauy = e.Tauy;
                }
            }

            ctx.SigmaPerpendicularMax = ctx.SigmaPerpendicular;
            ctx.Fn = ctx.MaxEquivalentStress;
            ctx.Rnd = ctx.EquivalentStressResistance;
            ctx.MaxUnityCheck = Math.Max(ctx.UnityCheckWeld, ctx.UnityCheckStress);
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }

        /// <summary>beta_w by the steel's fu (EN 1993-1-8 Table 4.1: S235 0.8, S275 0.85, S355 0.9, higher 1.0).</summary>
        private static double BetaW(double fu)
        {
            if (fu <= 3.6e8)
            {
                return 0.8;
            }
            if (fu <= 4.3e8)
            {
                return 0.85;
            }
            return fu <= 5.1e8 ? 0.9 : 1.0;
        }
    }
}
