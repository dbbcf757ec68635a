using System;
using System.Windows;
using CI.StructModel.Libraries.Material.ECEN;
using SyneLin.ConnectionCalculator.FireDesign;

namespace CI.StructModel.Libraries.Material.American
{
    /// <summary>
    /// Steel at elevated temperature by AISC 360 Appendix 4: the reduction factors of Table
    /// (kE, kp, ky), interpolated linearly between the tabulated temperatures, and the stress-strain
    /// relation of 4.2.3b (the elliptic branch from the proportional limit to the yield strain 0.02,
    /// then Fy(T) up to the strain 0.15). Temperatures are given in kelvin. The bolts' factors of
    /// Table are not held by the program (no file of it gives them), so asking for them is
    /// refused with the reason.
    /// </summary>
    public static class MatFireDegradAISC
    {
        private const double Kelvin = 273.15;

        // AISC 360 Table: temperature (C), kE, kp, ky.
        private static readonly double[] SteelT = { 20, 93, 204, 316, 399, 427, 538, 649, 760, 871, 982, 1093, 1204 };
        private static readonly double[] SteelKE = { 1.0, 1.0, 0.9, 0.78, 0.7, 0.67, 0.49, 0.22, 0.11, 0.07, 0.05, 0.02, 0.0 };
        private static readonly double[] SteelKp = { 1.0, 1.0, 0.8, 0.58, 0.42, 0.4, 0.29, 0.13, 0.06, 0.04, 0.03, 0.01, 0.0 };
        private static readonly double[] SteelKy = { 1.0, 1.0, 1.0, 1.0, 1.0, 0.94, 0.66, 0.35, 0.16, 0.07, 0.04, 0.02, 0.0 };

        private const double EpsY = 0.02;
        private const double EpsU = 0.15;

        public static double GetBoltFireDegradAISC(double temperature)
        {
            throw new NotSupportedException("The bolt strengths of AISC 360 Table A-4.2.2 are not held by the program; choose the EN 1993-1-2 degradation for bolts in the fire design settings.");
        }

        /// <summary>
        /// fyTemp is kp (proportional limit), fyTheta ky (yield strength), factorSlope kE (modulus),
        /// cTheta the yield strain 0.02.
        /// </summary>
        public static void GetSteelThermalStressStrainReductionFactorsAISC(double temperature, out double fyTemp, out double fyTheta, out double factorSlope, out double cTheta)
        {
            double t = temperature - Kelvin;
            fyTemp = MatFireDegradECEN.Interpolate(SteelT, SteelKp, t);
            fyTheta = MatFireDegradECEN.Interpolate(SteelT, SteelKy, t);
            factorSlope = MatFireDegradECEN.Interpolate(SteelT, SteelKE, t);
            cTheta = EpsY;
        }

        /// <summary>
        /// The stress-strain diagram at the temperature, with the yield strength Fy / safetyFactor.
        /// </summary>
        public static ITemperatureCurve2D GetSteelMaterialFireDegradAISC(double temperature, IMatSteel matSteel, double safetyFactor)
        {
            GetSteelThermalStressStrainReductionFactorsAISC(temperature, out double kp, out double ky, out double kE, out double epsY);
            double fy = matSteel.fy / (safetyFactor > 0 ? safetyFactor : 1.0);
            double fyT = ky * fy;
            double fpT = kp * fy;
            var curve = new TemperatureCurve2D { Temperature = temperature };
            if (MatFireDegradECEN.AddElasticAndEllipticBranch(curve, fpT, fyT, kE * matSteel.E, epsY))
            {
                curve.Add(new Point(EpsU, fyT));
            }

            return curve;
        }
    }
}
