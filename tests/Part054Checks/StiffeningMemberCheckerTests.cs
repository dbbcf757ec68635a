using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using PurlinChecks;
using Xunit;

namespace ZalveVan.Tests.Part054Checks
{
    public class StiffeningMemberCheckerTests
    {
        // A Z purlin, 200 mm deep and 2 mm thick, with an elastic moment resistance of 10 kNm.
        internal static ProfileChars Purlin()
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.Iy] = 4.5e-6;
            values[(int)ProfileChar.Iz] = 6.0e-7;
            values[(int)ProfileChar.It] = 9.2e-10;
            values[(int)ProfileChar.Iw] = 5.0e-9;
            values[(int)ProfileChar.MyCapEff] = 1.0e4;
            values[(int)ProfileChar.MzCapEff] = 2.0e3;
            values[(int)ProfileChar.St] = 0.2;
            values[(int)ProfileChar.Hp] = 0.07;
            values[(int)ProfileChar.t] = 0.002;
            values[(int)ProfileChar.A] = 6.9e-4;
            values[(int)ProfileChar.m] = 5.4;
            values[(int)ProfileChar.Aeff_D] = 6.0e-4;
            values[(int)ProfileChar.Rgy] = 0.08;
            values[(int)ProfileChar.Rgz] = 0.03;
            return new ProfileChars { Name = "Z200/2.0", Values = values };
        }

        [Fact]
        public void BendingRatioOfTheStiffeningMemberComesFromTheTriangularMidspanMoment()
        {
            var data = new StiffeningMemberData { CountryCode = CountryCode.Cz, BayLength = 6.0 };
            var calculator = new ProfileCheckCalculator3(3.5e8, 2.1e11);
            var input = new InputParams { Qdd = 1000, CombinationCriticalDownLoad = new CombinationCritical() };

            using (var checker = new StiffeningMemberChecker(data, data.CountryCode))
            {
                ProfileResult result = checker.CheckProfile(calculator, input, null, Purlin(), 0)[0];

                // M = q L² / 8.8 at midspan, over Mc = 10 kNm.
                Assert.Equal(1000 * 36 / 8.8 / 1.0e4, result.C1D, 6);
                Assert.Equal("Z200/2.0", result.Profile);
                Assert.Equal(6.0 * 5.4, result.TotalWeight, 9);
            }
        }

        [Fact]
        public void DoubleProfileHalvesTheThicknessOnlyForTheSectionChecks()
        {
            var data = new StiffeningMemberData { CountryCode = CountryCode.Cz, BayLength = 6.0, DoubleProfile = true };
            var input = new InputParams { Qdd = 1000, CombinationCriticalDownLoad = new CombinationCritical() };
            var profile = Purlin();

            using (var checker = new StiffeningMemberChecker(data, data.CountryCode))
            {
                ProfileResult single = new StiffeningMemberChecker(new StiffeningMemberData { CountryCode = CountryCode.Cz, BayLength = 6.0 }, CountryCode.Cz)
                    .CheckProfile(new ProfileCheckCalculator3(3.5e8, 2.1e11), input, null, Purlin(), 0)[0];
                ProfileResult twin = checker.CheckProfile(new ProfileCheckCalculator3(3.5e8, 2.1e11), input, null, profile, 0)[0];

                Assert.Equal(0.002, profile.Values[(int)ProfileChar.t]);
                Assert.NotEqual(single.C2D, twin.C2D);
            }
        }
    }
}
