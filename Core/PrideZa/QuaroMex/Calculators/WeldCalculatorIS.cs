using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;
using CI.Geometry3D;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck;
using SyneLin.Connections.Model;

namespace PrideZa.QuaroMex.Calculators
{
    /// <summary>
    /// A fillet weld's check in one load case by IS 800 10.5.10.1.1: in each element the equivalent
    /// stress fe = sqrt(fa^2 + 3 q^2) (fa normal to the throat, q the resultant shear on it) against
    /// fwd = fu / (sqrt(3) gamma_mw), fu the smaller of the weld's and the parent metal's (10.5.7.1.1).
    /// </summary>
    public class WeldCalculatorIS
    {
        private readonly WeldCheckResDataExt ctx;
        private readonly SteelIND steelSettings;
        private WeldStressValuesElements elements;

        public WeldCalculatorIS(WeldCheckResDataExt ctx, SteelIND steelSettings)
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
            ctx.FuBaseMetal = CalculatorUtil.GetWeldBaseMetalUltimateStrength(weld);
            ctx.Fuw = Math.Min(AnalysisModelCreatorOperations.GetWeldMaterialFu(weld), ctx.FuBaseMetal);
            ctx.GammaMw_IS = steelSettings.Calculation.Analysis.CodeFactors.GammaMw;
            ctx.LengthElem = elements.Count > 0 ? elements.Values.Max(e => e.ElementArea) / ctx.Thickness : 0.0;
            ctx.Length = weld.Geometry != null ? GeomOperation.GetLength(weld.Geometry.Line1) : elements.Values.Sum(e => e.ElementArea) / ctx.Thickness;
        }

        public void ExecuteChecks()
        {
            ctx.Rnd = ctx.Fuw / (Math.Sqrt(3.0) * ctx.GammaMw_IS);
            ctx.Fn = 0.0;
            foreach (WeldStressValuesElement e in elements.Values)
            {
                double fe = Math.Sqrt(e.SigmaPerpendicular * e.SigmaPerpendicular + 3.0 * (e.Taux * e.Taux + e.Tauy * e.Tauy));
                if (fe >= ctx.Fn)
                {
                    ctx.Fn = fe;
                    ctx.SigmaPerpendicular = e.SigmaPerpendicular;
                    ctx.Taux = e.Taux;
                    ctx.Tauy = e.Tauy;
                }
            }

            ctx.MaxEquivalentStress = ctx.Fn;
            ctx.EquivalentStressResistance = ctx.Rnd;
            ctx.UnityCheckWeld = ctx.Fn / ctx.Rnd;
            ctx.MaxUnityCheck = ctx.UnityCheckWeld;
            ctx.CheckStatus = ctx.MaxUnityCheck <= 1.0;
        }
    }
}
