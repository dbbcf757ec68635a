using System;
using System.Windows;
using SyneLin.ConnectionCalculator.FireDesign;

namespace CI.StructModel.Libraries.Material.ECEN
{
    /// <summary>
    /// Steel, bolts and welds at elevated temperature by EN 1993-1-2: the reduction factors of carbon
    /// steel (Table 3.1: ky,theta, kp,theta, kE,theta), its stress-strain relation (3.2.2, Figure 3.1)
    /// and the strength reduction factors of bolts and welds (Annex D, Table D.1), interpolated
    /// linearly between the tabulated temperatures. Temperatures are given in kelvin.
    /// </summary>
    public static class MatFireDegradECEN
    {
        private const double Kelvin = 273.15;

        // EN 1993-1-2 Table 3.1: temperature (C), ky,theta, kp,theta, kE,theta.
        private static readonly double[] SteelT = { 20, 100, 200, 300, 400, 500, 600, 700, 800, 900, 1000, 1100, 1200 };
        private static readonly double[] SteelKy = { 1.0, 1.0, 1.0, 1.0, 1.0, 0.78, 0.47, 0.23, 0.11, 0.06, 0.04, 0.02, 0.0 };
        private static readonly double[] SteelKp = { 1.0, 1.0, 0.807, 0.613, 0.42, 0.36, 0.18, 0.075, 0.05, 0.0375, 0.025, 0.0125, 0.0 };
        private static readonly double[] SteelKE = { 1.0, 1.0, 0.9, 0.8, 0.7, 0.6, 0.31, 0.13, 0.09, 0.0675, 0.045, 0.0225, 0.0 };

        // EN 1993-1-2 Annex D Table D.1: temperature (C), kb,theta (bolts), kw,theta (welds).
        private static readonly double[] JointT = { 20, 100, 150, 200, 300, 400, 500, 600, 700, 800, 900, 1000 };
        private static readonly double[] BoltKb = { 1.0, 0.968, 0.952, 0.935, 0.903, 0.775, 0.55, 0.22, 0.1, 0.067, 0.033, 0.0 };
        private static readonly double[] WeldKw = { 1.0, 1.0, 1.0, 1.0, 1.0, 0.876, 0.627, 0.378, 0.13, 0.074, 0.018, 0.0 };

        // EN 1993-1-2 3.2.2: yield strain, limiting strain for yield strength, ultimate strain.
        private const double EpsY = 0.02;
        private const double EpsT = 0.15;
        private const double EpsU = 0.20;

        /// <summary>
        /// kb,theta of a bolt (Table D.1).
        /// </summary>
        public static double GetBoltFireDegradECEN(double temperature)
        {
            return Interpolate(JointT, BoltKb, temperature - Kelvin);
        }

        /// <summary>
        /// kw,theta of a weld (Table D.1).
        /// </summary>
        public static double GetWeldFireDegradECEN(double temperature)
        {
            return Interpolate(JointT, WeldKw, temperature - Kelvin);
        }

        /// <summary>
        /// The reduction factors of carbon steel (Table 3.1): fyTemp is kp,theta (proportional limit),
        /// fyTheta ky,theta (effective yield strength), factorSlope kE,theta (slope of the linear
        /// elastic range), cTheta the yield strain epsilon y,theta.
        /// </summary>
        public static void GetSteelPlateThermalStressStrainReductionFactorsEN(double temperature, out double fyTemp, out double fyTheta, out double factorSlope, out double cTheta)
        {
            double t = temperature - Kelvin;
            fyTemp = Interpolate(SteelT, SteelKp, t);
            fyTheta = Interpolate(SteelT, SteelKy, t);
            factorSlope = Interpolate(SteelT, SteelKE, t);
            cTheta = EpsY;
        }

        /// <summary>
        /// The stress-strain diagram of the steel at the temperature (3.2.2, Figure 3.1), with the
        /// design yield strength fy / gammaM,fi: the origin, the proportional limit (point 1), the
        /// elliptic branch up to the yield strain 0.02, the plateau to 0.15 and the descent to 0.20.
        /// </summary>
        public static ITemperatureCurve2D GetSteelMaterialFireDegradECEN(double temperature, IMatSteel matSteel, double gammaMfi)
        {
            GetSteelPlateThermalStressStrainReductionFactorsEN(temperature, out double kp, out double ky, out double kE, out double epsY);
            double fy = matSteel.fy / (gammaMfi > 0 ? gammaMfi : 1.0);
            double fyT = ky * fy;
            double fpT = kp * fy;
            var curve = new TemperatureCurve2D { Temperature = temperature };
            if (AddElasticAndEllipticBranch(curve, fpT, fyT, kE * matSteel.E, epsY))
            {
                curve.Add(new Point(EpsT, fyT));
                curve.Add(new Point(EpsU, 0));
            }

            return curve;
        }

        /// <summary>
        /// The diagram's points up to the yield strain epsY, as 3.2.2 gives them and AISC 360 4.2.3b
        /// takes them too: the origin, the proportional limit fpT, the elliptic branch and the yield
        /// point fyT. False, the diagram then ending at zero stress at epsY, when the steel has no
        /// strength or stiffness (eT) left.
        /// </summary>
        internal static bool AddElasticAndEllipticBranch(TemperatureCurve2D curve, double fpT, double fyT, double eT, double epsY)
        {
            curve.Add(new Point(0, 0));
            if (eT <= 0 || fyT <= 0)
            {
                curve.Add(new Point(epsY, 0));
                return false;
            }

            double epsP = fpT / eT;
            curve.Add(new Point(epsP, fpT));
            double c = Math.Pow(fyT - fpT, 2) / ((epsY - epsP) * eT - 2 * (fyT - fpT));
            double a = Math.Sqrt((epsY - epsP) * (epsY - epsP + c / eT));
            double b = Math.Sqrt(c * (epsY - epsP) * eT + c * c);
            const int steps = 8;
            for (int i = 1; i < steps; i++)
            {
                double eps = epsP + (epsY - epsP) * i / steps;
                double s = fpT - c + (b / a) * Math.Sqrt(Math.Max(0, a * a - Math.Pow(epsY - eps, 2)));
                curve.Add(new Point(eps, s));
            }

            curve.Add(new Point(epsY, fyT));
            return true;
        }

        /// <summary>
        /// The value of y at t, linear between the tabulated x; the end values beyond them.
        /// </summary>
        internal static double Interpolate(double[] x, double[] y, double t)
        {
            if (t <= x[0])
            {
                return y[0];
            }

            for (int i = 1; i < x.Length; i++)
            {
                if (t <= x[i])
                {
                    return y[i - 1] + (y[i] - y[i - 1]) * (t - x[i - 1]) / (x[i] - x[i - 1]);
                }
            }

            return y[y.Length - 1];
        }
    }
}
