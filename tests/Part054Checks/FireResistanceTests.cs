using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054Checks
{
    public class FireResistanceTests
    {
        // A thin Z purlin, 200 mm deep and 2 mm thick.
        private static ProfileChars ThinPurlin()
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.St] = 0.2;
            values[(int)ProfileChar.Hp] = 0.07;
            values[(int)ProfileChar.Dp] = 0.065;
            values[(int)ProfileChar.t] = 0.002;
            values[(int)ProfileChar.A] = 6.9e-4;
            return new ProfileChars { Name = "Z200/2.0", Values = values };
        }

        [Fact]
        public void UnprotectedPurlinReachesItsCriticalTemperatureBeforeR15AndReducesTheCalculator()
        {
            var calculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), 3.5e8, 2.1e11);
            var data = new FireResistanceData { FireResistanceType = FireResistanceType.R15, FireResistanceMethod = FireResistanceMethod.CriticalTemperature };
            var results = new[] { new ProfileResult { C1D = 0.5, C2D = 0.3, C1U = 0.0 } };

            FireResistance fire = calculation.CalculateAllResistances(ThinPurlin(), results, data, false, false)[0];

            Assert.Equal(585, fire.θ_critDownLoad, 0);
            Assert.InRange(fire.FR_timeDownLoad, 300, 900);
            Assert.Equal(0, fire.FR_timeUplift);
            Assert.InRange(fire.θ_m, 700, fire.θ_g);
            Assert.InRange(fire.k_sh, 0.7, 0.8);
            Assert.Equal(fire.ky_θ, calculation.ky_θ);
            Assert.InRange(calculation.ky_θ, 0.1, 0.3);
        }

        [Fact]
        public void FireInteractionAddsTheAxialForceAtTheCentroidShift()
        {
            var values = ThinPurlin().Values;
            values[(int)ProfileChar.Iy] = 5.0e-6;
            values[(int)ProfileChar.Iz] = 6.0e-7;
            values[(int)ProfileChar.It] = 1.5e-9;
            values[(int)ProfileChar.Iw] = 5.0e-9;
            values[(int)ProfileChar.Wy] = 5.0e-5;
            values[(int)ProfileChar.Wz] = 1.0e-5;
            values[(int)ProfileChar.eNy] = 0.02;
            values[(int)ProfileChar.Aeff] = 6.0e-4;
            values[(int)ProfileChar.Rgy] = 0.08;
            values[(int)ProfileChar.Rgz] = 0.03;
            values[(int)ProfileChar.MyCapEff] = 16000;
            values[(int)ProfileChar.MzCapEff] = 3000;
            var profile = new ProfileChars { Name = "Z200/2.0", Values = values };
            var calculation = new ProfileFireCalculation(new SteelTemperatureCalculator(), 3.5e8, 2.1e11);
            var y = new ProfileCheckCalculator3.StabilityLoadData { Lcr = 6, Mh1 = 1000 };
            var z = new ProfileCheckCalculator3.StabilityLoadData { Lcr = 3 };
            var parameters = new ProfileCheckCalculator3.CheckParameters();

            double bending = calculation.CalculateBiaxialInteraction(profile, y, z, z, 0, parameters).Item2;
            double withAxial = calculation.CalculateBiaxialInteraction(profile, y, z, z, 10000, parameters).Item2;

            // N·eNy = 10 kN · 20 mm = 200 Nm beside the 1000 Nm bending moment.
            Assert.Equal(0.2, (withAxial - bending) / bending, 6);
            // The axial force counts by its size, as in the interaction ratios: a negative one
            // adds the same moment.
            Assert.Equal(withAxial, calculation.CalculateBiaxialInteraction(profile, y, z, z, -10000, parameters).Item2, 9);
        }

        [Fact]
        public void RestrainedFlangeSlendernessUsesTheFreeFlangesRadiusOfGyration()
        {
            var values = ThinPurlin().Values;
            values[(int)ProfileChar.Iz] = 6.0e-7;
            values[(int)ProfileChar.It] = 1.5e-9;
            values[(int)ProfileChar.Iw] = 5.0e-9;
            values[(int)ProfileChar.MyCapEff] = 16000;
            values[(int)ProfileChar.Ifz_Z] = 1.5e-7;
            values[(int)ProfileChar.Rgfz_Z] = 0.03;
            var profile = new ProfileChars { Name = "Z200/2.0", Values = values };
            var calculation = new ProfileCheckCalculator3(3.5e8, 2.1e11);
            var parameters = new ProfileCheckCalculator3.CheckParameters { CheckedConditions = CheckedCond.Restraint | CheckedCond.Struts, Struts = 2 };

            // λf = 3 m / (30 mm · 76.9) = 1.3 stays under λc0·Mc/M = 0.5 · 16 / 5 = 1.6: no reduction.
            Assert.False(calculation.IsLocalBucklingCritical(profile, 3, 5000, parameters));
            Assert.True(calculation.IsLocalBucklingCritical(profile, 6, 5000, parameters));
        }
    }
}
