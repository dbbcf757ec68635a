using System;

namespace SyneLin.ConnectionCalculator
{
    /// <summary>
    /// Values and resistances of bolts that several codes share.
    /// </summary>
    public static class CalculatorGeneral
    {
        /// <summary>The design strength of a preloaded bolt's steel, 0.7 of its tensile strength (Rbh = 0.7 Rbun).</summary>
        /// <summary>
        /// EN 1993-1-8 Table 3.4: alpha_v = 0.6, or 0.5 for the classes 4.8, 5.8, 6.8 and 10.9 when
        /// the shear plane passes through the thread.
        /// </summary>
        public static double GetAlfav(string gradeName, bool crossThread)
        {
            string grade = (gradeName ?? string.Empty).Trim();
            bool lowDuctility = grade.EndsWith("4.8") || grade.EndsWith("5.8") || grade.EndsWith("6.8") || grade.EndsWith("10.9");
            return crossThread && lowDuctility ? 0.5 : 0.6;
        }

        public static double GetPreloadedForce(double fu)
        {
            return 0.7 * fu;
        }

        /// <summary>A preloaded bolt's preload force, 0.7 fu times its tensile area.</summary>
        public static double GetPreloadedForce(double fu, double tensionArea)
        {
            return GetPreloadedForce(fu) * tensionArea;
        }

        /// <summary>
        /// A bolt's tension resistance k2 fub As / gamma_M2 (EN 1993-1-8 Table 3.4), times the factor where
        /// one is given (NaN: none).
        /// </summary>
        public static double BoltTensionResistance(double k2, double fub, double tensionArea, double gammaM2, double factor)
        {
            double resistance = k2 * fub * tensionArea / gammaM2;
            return double.IsNaN(factor) ? resistance : resistance * factor;
        }

        /// <summary>
        /// The buckling reduction factor chi of an anchor in compression over its free length Lb (EN 1993-1-1, 6.3.1.2,
        /// curve c): a circular rod of the tension area's diameter, pinned at both ends; 1 with no free length.
        /// </summary>
        public static double CalculateBucklingCoeff(BoltData boltData)
        {
            if (boltData.Lb <= 0 || boltData.TensionArea <= 0 || boltData.Fyb <= 0)
            {
                return 1.0;
            }

            double diameter = Math.Sqrt(4.0 * boltData.TensionArea / Math.PI);
            double slenderness = boltData.Lb / (diameter / 4.0) / (Math.PI * Math.Sqrt(2.1e11 / boltData.Fyb));
            double phi = 0.5 * (1.0 + (0.49 * (slenderness - 0.2)) + (slenderness * slenderness));
            return Math.Min(1.0, 1.0 / (phi + Math.Sqrt((phi * phi) - (slenderness * slenderness))));
        }

        /// <summary>The compression resistance chi A f_y / gamma of an anchor.</summary>
        public static double CompressionResistance(double fy, double area, double bucklingCoeff, double gamma)
        {
            return bucklingCoeff * area * fy / gamma;
        }
    }
}
