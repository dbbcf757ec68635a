using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.ConnectionCalculator;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckSNIP
{
    /// <summary>
    /// A fillet weld's check in one load case by SP 16.13330 14.1.16: the force per unit length on
    /// the weld's throat against the weld metal's section (beta_f kf Rwf gamma_c) and the fusion
    /// boundary's (beta_z kf Rwz gamma_c), kf being the weld's leg; in each element.
    /// </summary>
    public class WeldCalculatorSNIP
    {
        private readonly WeldCheckResDataExt ctx;
        private readonly SteelRU steelSettings;
        private WeldStressValuesElements elements;
        private IOpenWeld weld;

        public WeldCalculatorSNIP(WeldCheckResDataExt ctx, SteelRU steelSettings)
        {
            ArgumentNullException.ThrowIfNull(ctx, nameof(ctx));
            ArgumentNullException.ThrowIfNull(steelSettings, nameof(steelSettings));
            this.ctx = ctx;
            this.steelSettings = steelSettings;
        }

        public void Initialize(IOpenWeld weld, WeldStressValuesElements elements, KeyValuePair<int, string> loadCase, IDictionary<IOpenWeld, double> weldLengths)
        {
            this.elements = elements;
            this.weld = weld;
            ctx.Id = weld.UniqueId;
            ctx.Name = weld.Name;
            ctx.LoadCaseId = loadCase.Key;
            ctx.LoadCase = loadCase.Value;
            ctx.WeldType2 = weld.WeldType;
            ctx.MaterialName = weld.Material?.Name;
            ctx.Thickness = CalculatorUtil.GetWeldThickness(weld);
            ctx.LengthElem = elements.Count > 0 ? elements.Values.Max(e => e.ElementArea) / ctx.Thickness : 0.0;
            ctx.Length = weldLengths != null && weldLengths.TryGetValue(weld, out double length) ? length : elements.Values.Sum(e => e.ElementArea) / ctx.Thickness;
            ctx.Fuw = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);
            ctx.FuBaseMetal = CalculatorUtil.GetWeldBaseMetalUltimateStrength(weld);
            ctx.GammaC = steelSettings.Calculation.Analysis.CodeFactors.ServiceFactorGammaC;
            ctx.WeldingTypeSNIP = WeldingTypeSNIP.Manual;
            ctx.WeldPositionSNIP = WeldPositionSNIP.Flat;
        }

        public void ExecuteChecks()
        {
            // gamma_wm by the weld metal's strength (GOST 27772: 1.25 up to 490 MPa, 1.35 above).
            ctx.GammaWm_SNIP = ctx.Fuw <= 4.9e8 ? 1.25 : 1.35;
            ctx.Rwf_SNIP = UtilSNIP.GetWeldMetalStrength(ctx.Fuw, ctx.GammaWm_SNIP);
            ctx.Rwz_SNIP = UtilSNIP.GetBaseMetalStrength(ctx.FuBaseMetal);
            double leg = CalculatorUtil.GetLegSize(weld);
            ctx.BetaF_SNIP = UtilSNIP.GetBetaFcoeff(ctx.WeldingTypeSNIP, ctx.WeldPositionSNIP, leg);
            ctx.BetaZ_SNIP = UtilSNIP.GetBetaZcoeff(ctx.WeldingTypeSNIP, ctx.WeldPositionSNIP, leg);

            ctx.UnityCheckWeld = 0.0;
            ctx.UnityCheckBaseMetal = 0.0;
            foreach (WeldStressValuesElement e in elements.Values)
            {
                // The force per unit length the element's throat carries.
                double force = Math.Sqrt(e.SigmaPerpendicular * e.SigmaPerpendicular + e.Taux * e.Taux + e.Tauy * e.Tauy) * ctx.Thickness;
                double weldMetal = force / (ctx.BetaF_SNIP * leg * ctx.Rwf_SNIP * ctx.GammaC);
                double fusion = force / (ctx.BetaZ_SNIP * leg * ctx.Rwz_SNIP * ctx.GammaC);
                if (Math.Max(weldMetal, fusion) >= Math.Max(ctx.UnityCheckWeld, ctx.UnityCheckBaseMetal))
                {
                    ctx.UnityCheckWeld = weldMetal;
                    ctx.UnityCheckBaseMetal = fusion;
                    ctx.Fn = force;
                    ctx.SigmaPerpendicular = e.SigmaPerpendicular;
                    ctx.Taux = e.Taux;
                    ctx.Tauy = e.Tauy;
                }
            }

            ctx.Rnd = Math.Min(ctx.BetaF_SNIP * ctx.Rwf_SNIP, ctx.BetaZ_SNIP * ctx.Rwz_SNIP) * leg * ctx.GammaC;
            ctx.MaxUnityCheck = Math.Max(ctx.UnityCheckWeld, ctx.UnityCheckBaseMetal);
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
