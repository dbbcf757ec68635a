/*
 * Checks a weld element by element, turning stresses into forces by multiplying them by
 * ctx.Thickness: a longitudinal force from Taux and a transverse force from SigmaPerpendicular and
 * Tauy. The squared ratios to Thickness × Rnd (the second one scaled by K) are summed, the element
 * with the largest sum is recorded in ctx, and UnityCheckWeldExt copies that sum as the unity
 * check.
 */
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using System;


namespace PrideZa.ConnectionCheckHK.Calculators.Weld
{
    public class WeldDirectionalCalculationMethodHK : IWeldCalculationMethodHK
    {
        public void Calculate(WeldCheckResDataExt ctx, WeldStressValuesElements weldStressElems)
        {
            ctx.Fn = Double.MinValue;

            double weldTransPresistance = ctx.Thickness * ctx.Rnd;

            foreach (WeldStressValuesElement weldStressElem in weldStressElems.Values)
            {
                double weldLongForce = Math.Abs(weldStressElem.Taux) * ctx.Thickness;
                double weldTransForce = Math.Sqrt(Math.Pow(weldStressElem.SigmaPerpendicular, 2) + Math.Pow(weldStressElem.Tauy, 2)) * ctx.Thickness;

                // Find the most critical result in the plane of the weld
                double weldTargetAngle = Math.Atan(weldStressElem.SigmaPerpendicular / Math.Abs(weldStressElem.Tauy));
                // K grows with the angle: 0 gives 1.25·√0.75 ≈ 1.08 and 90° gives 1.25·√1.5 ≈
                // 1.53. When SigmaPerpendicular and Tauy are both zero, the angle and the sum are
                // NaN, so the comparison below skips the element.
                double weldCoeffK = 1.25 * Math.Sqrt(1.5 / (1 + Math.Pow(Math.Cos(weldTargetAngle), 2)));
                double weldLongPresistance = weldCoeffK * weldTransPresistance;
                double weldUnityCheck = Math.Pow(weldLongForce / weldTransPresistance, 2) + Math.Pow(weldTransForce / weldLongPresistance, 2);

                if (weldUnityCheck > ctx.Fn)
                {
                    ctx.LengthElem = weldStressElem.ElementArea / ctx.Thickness;

                    ctx.WeldLongitudinalForce = weldLongForce;
                    ctx.WeldTransversalForce = weldTransForce;
                    ctx.WeldLongitudinalResistance = weldTransPresistance;
                    ctx.WeldTransversalResistance = weldLongPresistance;
                    ctx.WeldTheta_HK = weldTargetAngle;
                    ctx.WeldCoeffK_HK = weldCoeffK;

                    ctx.Fn = weldUnityCheck;
                }
            }
        }
        public void UnityCheckWeldExt(WeldCheckResDataExt ctx)
        {
            ctx.UnityCheckWeld = ctx.Fn;
        }
    }


}
