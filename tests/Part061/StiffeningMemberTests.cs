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
            values[(int)ProfileChar.WyEffC] = values[(int)ProfileChar.WyEffT] = 1.7e-5;
            // The free flange's inertia, radius of gyration and modulus, which the buckling check reads.
            values[(int)ProfileChar.Ifz_Z] = 3.0e-8;
            values[(int)ProfileChar.Rgfz_Z] = 0.06;
            values[(int)ProfileChar.Wfz1_Z] = 1.0e-6;
            ProfilesZ.GetInstance(CountryCode.Cz).SetMaterial(3.5e8, 4.2e8);
            ProfilesZ.GetInstance(CountryCode.Cz)[Profile] = new ProfileChars { Name = Profile, Type = ProfileType.Z, Values = values };
        }

        // As the view model's Calculate runs it: the data from GetModel, a controller in the item's working dir.
        private static StiffeningMemberResults Calculate(double nedc, FireResistanceData fire = null)
        {
            var data = new StiffeningMemberData { Version = 1, CountryCode = CountryCode.Cz, BayLength = 5.5, NormalForceNedc = nedc, FireResistanceData = fire };
            using (var controller = new StiffeningMemberController(CancellationToken.None, null, System.IO.Path.GetTempPath()))
            {
                return (StiffeningMemberResults)controller.Calculate(data);
            }
        }

        [Fact]
        public void StiffeningMemberIsCheckedForItsCompressionForce()
        {
            StiffeningMemberResults results = Calculate(40000);

            ProfileResult profile = results.ProfileResults.Single(result => result.Name == Profile);
            // Flexural buckling over the 5.5 m bay (EN 1993-1-1 curve b on the effective area) with
            // the bending of its own weight under the ULS combination (1.2 x 35 N/m, q L^2 / 8.8)
            // governs over the section's N / (Aeff fy).
            double lambda = 5.5 * System.Math.Sqrt(4.0e-4 / 4.5e-4) / (0.06 * System.Math.PI * System.Math.Sqrt(2.1e11 / 3.5e8));
            double phi = 0.5 * (1 + 0.34 * (lambda - 0.2) + lambda * lambda);
            double chi = 1 / (phi + System.Math.Sqrt(phi * phi - lambda * lambda));
            double moment = 1.2 * 35 * 5.5 * 5.5 / 8.8;
            Assert.Equal((40000 / (chi * 4.0e-4) + moment / 1.7e-5) / 3.5e8, profile.C4D, 3);
            Assert.True(profile.C4D > profile.C1D);
            Assert.Equal(profile.C4D, profile.Check, 9);
            Assert.True(profile.Status);
            Assert.Equal(5.5 * 3.5, profile.TotalWeight, 9);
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
