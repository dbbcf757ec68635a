using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckCHN.Calculators
{
    /// <summary>
    /// A fillet weld's check in one load case by GB 50017-2017 11.2.2: on the throat,
    /// sqrt((sigma_f / beta_f)^2 + tau_f^2) &lt;= ffw, sigma_f across the weld's length (its normal and
    /// transverse stresses), tau_f along it, beta_f = 1.22; ffw 160 MPa (E43), 200 (E50), 220 (E55)
    /// by the weld metal's strength.
    /// </summary>
    public class WeldCalculatorCHN
    {
        private const double BetaF = 1.22;

        private readonly WeldCheckResDataExt ctx;
        private readonly SteelCHN steelSettings;
        private WeldStressValuesElements elements;

        public WeldCalculatorCHN(WeldCheckResDataExt ctx, SteelCHN steelSettings)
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
            ctx.LengthElem = elements.Count > 0 ? elements.Values.Max(e => e.ElementArea) / ctx.Thickness : 0.0;
            ctx.Length = weld.Geometry != null ? GeomOperation.GetLength(weld.Geometry.Line1) : elements.Values.Sum(e => e.ElementArea) / ctx.Thickness;
            ctx.Fuw = AnalysisModelCreatorOperations.GetWeldMaterialFu(weld);
        }

        public void ExecuteChecks()
        {
            ctx.BetaF_CHN = BetaF;
            ctx.Rnd = ctx.Fuw >= 5.4e8 - 1 ? 220e6 : ctx.Fuw >= 4.9e8 - 1 ? 200e6 : 160e6;
            ctx.Fn = 0.0;
            foreach (WeldStressValuesElement e in elements.Values)
            {
                double sigmaF = Math.Sqrt(e.SigmaPerpendicular * e.SigmaPerpendicular + e.Tauy * e.Tauy);
                double stress = Math.Sqrt(Math.Pow(sigmaF / BetaF, 2) + e.Taux * e.Taux);
                if (stress >= ctx.Fn)
                {
                    ctx.Fn = stress;
                    ctx.SigmaPerpendicular = e.SigmaPerpendicular;
                    ctx.Taux = e.Taux;
                    ctx.Tauy = e.Tauy;
                }
            }

            ctx.UnityCheckWeld = ctx.Fn / ctx.Rnd;
            ctx.MaxUnityCheck = ctx.UnityCheckWeld;
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
