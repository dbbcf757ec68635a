using System;
using System.Collections.Generic;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.CalcController.Wind
{
    /// <summary>
    /// The Brazilian (NBR 6123) factors of the characteristic wind speed Vk = V0 S1 S2 S3, which the BR
    /// wind screen multiplies into q = 0.613 Vk^2, and the BR net load of a zone.
    /// </summary>
    public abstract partial class WindCalcBase
    {
        // Table 1: b and p by terrain category (TypeTerrain T0 to T4 = I to V) and building class
        // (A, B, C = gust intervals 3, 5 and 10 s); Fr is the category II gust factor of the class.
        private static readonly double[,] meteorologicalB = { { 1.10, 1.11, 1.12 }, { 1.00, 1.00, 1.00 }, { 0.94, 0.94, 0.93 }, { 0.86, 0.85, 0.84 }, { 0.74, 0.73, 0.71 } };
        private static readonly double[,] meteorologicalP = { { 0.06, 0.065, 0.07 }, { 0.085, 0.09, 0.10 }, { 0.10, 0.105, 0.115 }, { 0.12, 0.125, 0.135 }, { 0.15, 0.16, 0.175 } };
        private static readonly double[] gustFactorFr = { 1.00, 0.98, 0.95 };

        // Table 3: S3 of the building groups 1 to 5.
        private static readonly double[] statisticalS3 = { 1.10, 1.00, 0.95, 0.88, 0.83 };

        /// <summary>
        /// The meteorological parameters b, p and Fr of the terrain category and building class.
        /// </summary>
        public static MeteorologicalParameter MeteorologicalParameterBR(TypeTerrain terrain, BuildingClass buildingClass) => new MeteorologicalParameter()
        {
            b = meteorologicalB[(int)terrain, (int)buildingClass],
            p = meteorologicalP[(int)terrain, (int)buildingClass],
            Fr = gustFactorFr[(int)buildingClass],
        };

        /// <summary>
        /// Exponent p of the terrain category and building class.
        /// </summary>
        public static double SetTerainBR(TypeTerrain terrain, BuildingClass buildingClass) => MeteorologicalParameterBR(terrain, buildingClass).p;

        /// <summary>
        /// S2 = b Fr (z / 10)^p at the height z. A side over 80 m keeps the parameters given (the
        /// class C interval): the longer interval t = 7.5 L / (S1 S2 V0) of the code's annex is not
        /// tabulated here, so the largeSide, topographic factor and base speed do not change S2.
        /// </summary>
        public static double FactorS20(MeteorologicalParameter parameter, double height, double side, bool largeSide, double topographicFactor, double baseWindSpeed)
        {
            return parameter.b * parameter.Fr * Math.Pow(height / 10, parameter.p);
        }

        /// <summary>
        /// S3 of the building group (groups 1 to 5 from the table); group 6 takes S3 for its design
        /// life m in years: S3 = 0.54 (-ln(1 - Pm) / m)^-0.157 with the probability Pm = 0.63.
        /// </summary>
        public static double FactorS3(BuildingGroup group, double lifeTime)
        {
            if (group == BuildingGroup.BG6)
                return 0.54 * Math.Pow(-Math.Log(1 - 0.63) / lifeTime, -0.157);
            return statisticalS3[(int)group];
        }

        /// <summary>
        /// BR net load of the zones: W10 = q Cp10 in N/m2 (q in kN/m2, as the BR monopitch writes it).
        /// </summary>
        protected static void CalulateW10BR(WindLoad model, IEnumerable<TypeRegion> regions, double dynamicPressure)
        {
            foreach (TypeRegion region in regions)
                model.RegionResults[region].W10 = dynamicPressure * model.RegionResults[region].Cp10 * 1000;
        }
    }
}
