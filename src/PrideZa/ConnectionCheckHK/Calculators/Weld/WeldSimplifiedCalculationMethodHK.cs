/*
 * Takes the largest stress resultant √(σ⊥² + τx² + τy²) over all weld elements, stores its
 * absolute components and element length in ctx, and UnityCheckWeldExt divides that resultant by
 * Rnd.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System;

namespace PrideZa.ConnectionCheckHK.Calculators.Weld
{
    public class WeldSimplifiedCalculationMethodHK : IWeldCalculationMethodHK
    {
        public void Calculate(WeldCheckResDataExt ctx, WeldStressValuesElements weldStressElems)
        {
            ctx.Fn = Double.MinValue;

            foreach (WeldStressValuesElement weldStressElem in weldStressElems.Values)
            {
                double weldLength = weldStressElem.ElementArea / ctx.Thickness;
                double weldUnityCheck = Math.Sqrt(Math.Pow(weldStressElem.SigmaPerpendicular, 2) + Math.Pow(weldStressElem.Taux, 2) + Math.Pow(weldStressElem.Tauy, 2));
                if (weldUnityCheck > ctx.Fn)
                {
                    ctx.Fn = weldUnityCheck;
                    ctx.SigmaPerpendicular = Math.Abs(weldStressElem.SigmaPerpendicular);
                    ctx.Taux = Math.Abs(weldStressElem.Taux);
                    ctx.Tauy = Math.Abs(weldStressElem.Tauy);
                    ctx.LengthElem = weldLength;
                }
            }
        }

        public void UnityCheckWeldExt(WeldCheckResDataExt ctx)
        {
            // For example, σ⊥ = 3, τx = 0 and τy = 4 give 5, so with Rnd = 10 the unity check is
            // 0.5.
            ctx.UnityCheckWeld = ctx.Fn / ctx.Rnd;
        }
    }
}
