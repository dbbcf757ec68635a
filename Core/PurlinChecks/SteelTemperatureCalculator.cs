using System;
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;

namespace PurlinChecks
{
    /// <summary>
    /// Fire check of an unprotected steel profile in the standard fire (EN 1993-1-2): the section
    /// factor, the steel temperature at the required resistance time, the reduction factors ky,θ
    /// and kE,θ at that temperature, and, from the utilisation ratios, the critical temperatures
    /// and the times the steel takes to reach them. Lengths are in m, times in s, temperatures in °C.
    /// </summary>
    internal sealed class SteelTemperatureCalculator : IFireResistanceCheck
    {
        private const double TimeStep = 5.0;
        private const double MaximumTime = 10800.0;
        private const double AmbientTemperature = 20.0;
        private const double Density = 7850.0;
        private const double ConvectionCoefficient = 25.0;
        private const double SurfaceEmissivity = 0.7;
        private const double StefanBoltzmann = 5.67e-8;

        // EN 1993-1-2 Table 3.1: temperature, ky,θ, kE,θ.
        private static readonly double[,] ReductionFactors =
        {
            { 20, 1.0, 1.0 }, { 100, 1.0, 1.0 }, { 200, 1.0, 0.9 }, { 300, 1.0, 0.8 }, { 400, 1.0, 0.7 },
            { 500, 0.78, 0.6 }, { 600, 0.47, 0.31 }, { 700, 0.23, 0.13 }, { 800, 0.11, 0.09 },
            { 900, 0.06, 0.0675 }, { 1000, 0.04, 0.045 }, { 1100, 0.02, 0.0225 }, { 1200, 0.0, 0.0 },
        };

        /// <summary>
        /// Section factor, temperatures and reduction factors at the required time. A double profile
        /// (two sections back to back) has its touching webs unexposed; basedOnExposedWidth leaves
        /// the top flange, covered by the cladding, out of the heated perimeter.
        /// </summary>
        public void Evaluate(ProfileChars profileChars, FireResistanceData fireResistanceData, ref FireResistance fireResistance, bool includeSpacing, bool basedOnExposedWidth)
        {
            fireResistance.FireResistanceMethod = fireResistanceData.FireResistanceMethod;
            fireResistance.FireResistanceType = fireResistanceData.FireResistanceType;
            SetSectionFactor(profileChars, fireResistance, includeSpacing, basedOnExposedWidth);

            double requiredTime = fireResistanceData.FireResistanceType.GetResistanceTime();
            double steel = AmbientTemperature, gas = AmbientTemperature, netFlux = 0, increment = 0;
            for (double time = 0; time < requiredTime; time += TimeStep)
            {
                gas = GasTemperature(time + TimeStep);
                netFlux = NetHeatFlux(gas, steel);
                increment = fireResistance.k_sh * fireResistance.AmV / (SpecificHeat(steel) * Density) * netFlux * TimeStep;
                steel += increment;
            }

            fireResistance.θ_g = gas;
            fireResistance.θ_m = steel;
            fireResistance.deltaθ_m = increment;
            fireResistance.h_net = netFlux;
            fireResistance.ca = SpecificHeat(steel);
            fireResistance.ky_θ = Interpolate(steel, 1);
            fireResistance.kE_θ = Interpolate(steel, 2);
        }

        /// <summary>
        /// Critical temperatures for the downward and uplift utilisation ratios (μ0), the times the
        /// steel takes to reach them, and the steel temperature over the critical one. An uplift
        /// ratio of zero means no uplift case: its time stays 0.
        /// </summary>
        public void EvaluateWithSize(ProfileChars profileChars, double downwardRatio, double upwardRatio, ref FireResistance fireResistance, bool includeSpacing, bool basedOnExposedWidth)
        {
            if (fireResistance.AmV <= 0)
            {
                SetSectionFactor(profileChars, fireResistance, includeSpacing, basedOnExposedWidth);
            }

            fireResistance.θ_critDownLoad = CriticalTemperature(downwardRatio);
            fireResistance.FR_timeDownLoad = TimeToReach(fireResistance, fireResistance.θ_critDownLoad);
            fireResistance.CheckCriticalTemperatureDownLoad = fireResistance.θ_m / fireResistance.θ_critDownLoad;
            if (upwardRatio > 0)
            {
                fireResistance.θ_critUplift = CriticalTemperature(upwardRatio);
                fireResistance.FR_timeUplift = TimeToReach(fireResistance, fireResistance.θ_critUplift);
                fireResistance.CheckCriticalTemperatureUplift = fireResistance.θ_m / fireResistance.θ_critUplift;
            }
            else
            {
                fireResistance.θ_critUplift = 0;
                fireResistance.FR_timeUplift = 0;
                fireResistance.CheckCriticalTemperatureUplift = 0;
            }
        }

        /// <summary>
        /// EN 1993-1-2 (4.22), for μ0 from 0.013 up; a member whose ratio leaves no margin at all
        /// (μ0 over about 1.009) fails at the ambient temperature.
        /// </summary>
        internal static double CriticalTemperature(double ratio)
        {
            double mu = Math.Max(ratio, 0.013);
            double argument = 1.0 / (0.9674 * Math.Pow(mu, 3.833)) - 1.0;
            return argument > 0 ? Math.Max(AmbientTemperature, 39.19 * Math.Log(argument) + 482.0) : AmbientTemperature;
        }

        private static void SetSectionFactor(ProfileChars profileChars, FireResistance fireResistance, bool doubleProfile, bool basedOnExposedWidth)
        {
            double count = doubleProfile ? 2 : 1;
            double height = profileChars[ProfileChar.St];
            double flange = Math.Max(profileChars[ProfileChar.Hp], profileChars[ProfileChar.Dp]);
            double area = profileChars[ProfileChar.A];
            // Both faces of the thin walls are heated: twice the developed length A/t.
            double perimeter = count * 2 * area / profileChars[ProfileChar.t];
            if (doubleProfile)
            {
                perimeter -= 2 * height;
            }

            if (basedOnExposedWidth)
            {
                perimeter -= count * profileChars[ProfileChar.Hp];
            }

            fireResistance.hb = height;
            fireResistance.bb = count * flange;
            fireResistance.Am = perimeter;
            fireResistance.V = count * area;
            fireResistance.AmV = perimeter / fireResistance.V;
            double boxPerimeter = basedOnExposedWidth ? 2 * fireResistance.hb + fireResistance.bb : 2 * (fireResistance.hb + fireResistance.bb);
            fireResistance.AmVb = boxPerimeter / fireResistance.V;
            // EN 1993-1-2 (4.26b): the shadow effect, never above 1.
            fireResistance.k_sh = Math.Min(1.0, fireResistance.AmVb / fireResistance.AmV);
        }

        private static double TimeToReach(FireResistance fireResistance, double temperature)
        {
            double steel = AmbientTemperature;
            for (double time = 0; time < MaximumTime; time += TimeStep)
            {
                double increment = fireResistance.k_sh * fireResistance.AmV / (SpecificHeat(steel) * Density) * NetHeatFlux(GasTemperature(time + TimeStep), steel) * TimeStep;
                if (steel + increment >= temperature)
                {
                    return time + TimeStep * (temperature - steel) / increment;
                }

                steel += increment;
            }

            return MaximumTime;
        }

        // ISO 834 standard temperature-time curve (EN 1991-1-2 (3.4)), time in s.
        private static double GasTemperature(double time)
        {
            return AmbientTemperature + 345.0 * Math.Log10(8.0 * time / 60.0 + 1.0);
        }

        // EN 1991-1-2 (3.1)-(3.3), configuration factor 1 and fire emissivity 1.
        private static double NetHeatFlux(double gas, double steel)
        {
            return ConvectionCoefficient * (gas - steel)
                + SurfaceEmissivity * StefanBoltzmann * (Math.Pow(gas + 273.0, 4) - Math.Pow(steel + 273.0, 4));
        }

        // EN 1993-1-2 3.4.1.2, J/kgK.
        private static double SpecificHeat(double temperature)
        {
            if (temperature < 600)
                return 425 + 0.773 * temperature - 1.69e-3 * temperature * temperature + 2.22e-6 * temperature * temperature * temperature;
            if (temperature < 735)
                return 666 + 13002 / (738 - temperature);
            if (temperature < 900)
                return 545 + 17820 / (temperature - 731);
            return 650;
        }

        private static double Interpolate(double temperature, int column)
        {
            int last = ReductionFactors.GetLength(0) - 1;
            if (temperature <= ReductionFactors[0, 0])
                return ReductionFactors[0, column];
            for (int i = 1; i <= last; i++)
            {
                if (temperature <= ReductionFactors[i, 0])
                {
                    double share = (temperature - ReductionFactors[i - 1, 0]) / (ReductionFactors[i, 0] - ReductionFactors[i - 1, 0]);
                    return ReductionFactors[i - 1, column] + share * (ReductionFactors[i, column] - ReductionFactors[i - 1, column]);
                }
            }

            return ReductionFactors[last, column];
        }
    }
}
