using System.Globalization;
using System.IO;
using System.Reflection;
using Pelvilor.CalcController.Universal;
using Pelvilor.Universal.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    /// <summary>
    /// The trimmer's report picks each connection's picture from its type, its master type and
    /// the angle the calculation chose.
    /// </summary>
    public class TrimmerReportTests
    {
        [Fact]
        public void AReversedTwoSidedConnectionShowsTheTcAngleOnlyWhenTheReversedAngleIsUsed()
        {
            var builder = new UniversalModelReportBuilder(Path.GetTempPath(), CultureInfo.InvariantCulture);
            var result = new SimpleConnectionResult
            {
                ConnectionUMType = ConnectionUMType.RovnyKoneckReverse, MasterConnectionUMType = MasterConnectionUMType.Reverse, UseTCAngle = true
            };
            var getConnectionName = typeof(UniversalModelReportBuilder).GetMethod("GetConnectionName", BindingFlags.NonPublic | BindingFlags.Instance);

            Assert.Equal("_4_UHELNIK_OBOUSTRANNY_JEDNODUCHY", getConnectionName.Invoke(builder, new object[] { null, result.ConnectionUMType, result }));
            result.UseTCAngleReverse = true;
            Assert.Equal("_8_TC_OBOUSTRANNY", getConnectionName.Invoke(builder, new object[] { null, result.ConnectionUMType, result }));
        }
    }
}
