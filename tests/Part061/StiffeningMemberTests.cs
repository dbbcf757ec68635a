using System.Linq;
using System.Threading;
using Pelvilor.CalcController.Checks;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    [Collection("ProfileCatalogues")]
    public class StiffeningMemberTests
    {
        private const string Profile = "Z150/1.5 stiffening";

        public StiffeningMemberTests()
        {
            var values = new double[(int)ProfileChar.Count];
            values[(int)ProfileChar.Iy] = 2.0e-6;
            values[(int)ProfileChar.Iz] = 3.0e-7;
            values[(int)ProfileChar.It] = 4.0e-10;
            values[(int)ProfileChar.Iw] = 2.0e-9;
            values[(int)ProfileChar.MyCapEff] = 6.0e3;
            values[(int)ProfileChar.MzCapEff] = 1.2e3;
            values[(int)ProfileChar.St] = 0.15;
            values[(int)ProfileChar.Hp] = 0.06;
            values[(int)ProfileChar.t] = 0.0015;
            values[(int)ProfileChar.A] = 4.5e-4;
            values[(int)ProfileChar.m] = 3.5;
            values[(int)ProfileChar.Aeff_D] = 4.0e-4;
            values[(int)ProfileChar.Rgy] = 0.06;
            values[(int)ProfileChar.Rgz] = 0.025;
            ProfilesZ.GetInstance(CountryCode.Cz).SetMaterial(3.5e8, 4.2e8);
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        // As the view model's Calculate runs it: the data from GetModel, a controller in the item's working dir.
        private static StiffeningMemberResults Calculate(double nedc, FireResistanceData fire = null)
        {
            var data = new StiffeningMemberData { Version = 1, CountryCode = CountryCode.Cz, BayLength = 6, NormalForceNedc = nedc, FireResistanceData = fire };
            using (var controller = new StiffeningMemberController(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                return (StiffeningMemberResults)controller.Calculate(data);
            }
        }

        [Fact]
        public void StiffeningMemberIsCheckedForItsCompressionForce()
        {
            StiffeningMemberResults results = Calculate(1000);

            ProfileResult profile = results.ProfileResults.Single(result => result.Name == Profile);
            // NEd over the effective area times fy: 1000 / (4e-4 * 3.5e8).
            Assert.Equal(1000 / (4.0e-4 * 3.5e8), profile.Check, 9);
            Assert.True(profile.Status);
            Assert.Equal(6 * 3.5, profile.TotalWeight, 9);
            Assert.Null(Assert.Single(results.LoadingResults).FireResistance);
            // Past its resistance the member fails.
            Assert.False(Calculate(2.0e5).ProfileResults.Single(result => result.Name == Profile).Status);
        }

        [Fact]
        public void FireDataAddsTheFireLoadingOnlyWhenAFireClassIsChosen()
        {
            Assert.NotNull(Calculate(1000, new FireResistanceData { FireResistanceType = FireResistanceType.R15 }).LoadingResults[0].FireResistance);
            Assert.Null(Calculate(1000, new FireResistanceData { FireResistanceType = FireResistanceType.None }).LoadingResults[0].FireResistance);
        }
    }
}
