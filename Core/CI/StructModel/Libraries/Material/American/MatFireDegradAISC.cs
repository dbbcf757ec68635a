using System;
using SyneLin.ConnectionCalculator.FireDesign;

namespace CI.StructModel.Libraries.Material.American
{
    /// <summary>
    /// Steel and bolts at elevated temperature by AISC 360 Appendix 4. The appendix's tables are not
    /// held by the program (no file of it gives them), so asking for them is refused with the reason.
    /// </summary>
    public static class MatFireDegradAISC
    {
        public static double GetBoltFireDegradAISC(double temperature)
        {
            throw NotHeld();
        }

        public static void GetSteelThermalStressStrainReductionFactorsAISC(double temperature, out double fyTemp, out double fyTheta, out double factorSlope, out double cTheta)
        {
            throw NotHeld();
        }

        public static ITemperatureCurve2D GetSteelMaterialFireDegradAISC(double temperature, IMatSteel matSteel, double safetyFactor)
        {
            throw NotHeld();
        }

        private static Exception NotHeld()
        {
            return new NotSupportedException("The material degradation tables of AISC 360 Appendix 4 are not held by the program; choose the EN 1993-1-2 degradation in the fire design settings.");
        }
    }
}
