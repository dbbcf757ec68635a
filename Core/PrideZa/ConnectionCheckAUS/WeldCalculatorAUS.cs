using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionCheckAUS
{
    /// <summary>
    /// A fillet weld's check in one load case by AS 4100 9.7.3.10: in each element the force per unit
    /// length on the throat v*w against phi vw = phi 0.6 fuw tt kr (kr = 1).
    /// </summary>
    public class WeldCalculatorAUS
    {
        private readonly WeldCheckResDataExt ctx;
        private readonly SteelAUS steelSettings;
        private WeldStressValuesElements elements;

        public WeldCalculatorAUS(WeldCheckResDataExt ctx, SteelAUS steelSettings)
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
            ctx.PhiW = steelSettings.Calculation.Analysis.CodeFactors.Welds;
        }

        public void ExecuteChecks()
        {
            ctx.Rnd = ctx.PhiW * 0.6 * ctx.Fuw * ctx.Thickness;
            ctx.Fn = 0.0;
            foreach (WeldStressValuesElement e in elements.Values)
            {
                double force = Math.Sqrt(e.SigmaPerpendicular * e.SigmaPerpendicular + e.Taux * e.Taux + e.Tauy * e.Tauy) * ctx.Thickness;
                if (force >= ctx.Fn)
                {
                    ctx.Fn = force;
                    ctx.SigmaPerpendicular = e.SigmaPerpendicular;
                    ctx.Taux = e.Taux;
                    ctx.Tauy = e.Tauy;
                }
            }

            ctx.WeldResistance = ctx.Rnd;
            ctx.UnityCheckWeld = ctx.Fn / ctx.Rnd;
            ctx.MaxUnityCheck = ctx.UnityCheckWeld;
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
