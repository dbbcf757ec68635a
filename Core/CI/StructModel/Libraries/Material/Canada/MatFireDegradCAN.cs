using System;
using SyneLin.ConnectionCalculator.FireDesign;

namespace CI.StructModel.Libraries.Material.Canada
{
    /// <summary>
    /// Steel and bolts at elevated temperature by CSA S16 Annex K. The annex's tables are not held by
    /// the program (no file of it gives them), so asking for them is refused with the reason.
    /// </summary>
    public static class MatFireDegradCAN
    {
        public static double GetBoltFireDegradCSA(double temperature)
        {
            throw NotHeld();
        }

        public static void GetSteelThermalStressStrainReductionFactorsCSA(double temperature, out double fyTemp, out double fyTheta, out double factorSlope, out double cTheta)
        {
            throw NotHeld();
        }

        public static ITemperatureCurve2D GetMaterialFireDegradCSA(double temperature, IMatSteel matSteel, double safetyFactor)
        {
            throw NotHeld();
        }

        private static Exception NotHeld()
        {
            return new NotSupportedException("The material degradation tables of CSA S16 Annex K are not held by the program; choose the EN 1993-1-2 degradation in the fire design settings.");
        }
    }
}
