using System.Collections.Generic;
using System.Linq;
using Pelvilor.CalcController.Universal;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Xunit;

namespace ZalveVan.Tests.Part054Trimmer
{
    public class UniversalModuleControllerTests
    {
        private static Positions P(double x) => new Positions { Position = x };

        /// <summary>
        /// A roof trimmer over a 4 m x 2 m opening: one horizontal member across the width at
        /// half the length, a simply supported 4 m span.
        /// </summary>
        private static (UniversalData, MemberData) Trimmer()
        {
            var member = new MemberData
            {
                Id = 1, Name = "T1", X1 = P(0), Y1 = P(0.5), X2 = P(1), Y2 = P(0.5), LevelOfCalculation = 1,
                LoadWidthLeft = new List<ZoneData>(),
                LoadWidthRight = new List<ZoneData>()
            };
            var data = new UniversalData { CountryCode = CountryCode.Cz, UniversalDataSystem = UniversalDataSystem.Roof };
            data.Geometry.Width = 4;
            data.Geometry.Length = 2;
            data.Geometry.Members.Add(member);
            return (data, member);
        }

        [Fact]
        public void SelfWeightOfTheProfileGivesQL2Over8AndHalfTheLoadAtEachEnd()
        {
            var (data, member) = Trimmer();
            var points = new Dictionary<int, List<MemberImportantPoint>> { { 1, MemberDataHelper.GetMemberImportantPoints(data, member) } };

            // 1 kN/m of profile weight: M = qL^2/8 = 2 kNm at midspan, R = qL/2 = 2 kN.
            var results = UniversalModuleController.GetAllResultsForLoadcases(data, member, points, 1.0);

            var dead = results.LoadCaseCombiResults.Single(r => r.TypeOfLoadCase == TypeOfLoadCase.LC_Profile);
            Assert.Equal(2.0, dead.Results.Max(s => System.Math.Abs(s.My)), 3);
            Assert.Equal(2.0, System.Math.Abs(dead.Rz1), 3);
            Assert.Equal(2.0, System.Math.Abs(dead.Rz2), 3);
        }
    

        [Fact]
        public void GreatBritainGetsNoFireCheckParameters()
        {
            var (data, member) = Trimmer();
            data.CountryCode = CountryCode.GB;

            Assert.Null(UniversalModuleController.GetInputParamsFR(data, member, new List<Pelvilor.CalcController.Checks.CombinationCritical>()));
        }
    }
}
