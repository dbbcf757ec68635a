using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using Pelvilor.CalcController.MezzanineFloors;
using Pelvilor.MezzanineFloors.ViewModels.Results;
using Xunit;

namespace ZalveVan.Tests.Part057
{
    /// <summary>
    /// The connection results of a mezzanine floor, as the results view shows them. The report
    /// builders and the plate list (through a WPF value converter) do not load here.
    /// </summary>
    public class ConnectionResultsTests
    {
        private static ConnectionResult Result()
        {
            var data = new CheckResultsData();
            data.Plates[1] = new PlateCheckResData { Name = "COL", MaterialName = "S235", MaxStress = 100e6 };
            data.Plates[2] = new PlateCheckResData { Name = "COL", MaterialName = "S355", MaxStress = 200e6 };
            data.Plates[3] = new PlateCheckResData { Name = "FB1", MaterialName = "S235", MaxStress = 50e6 };
            data.Plates[4] = new PlateCheckResData { Name = "FB2", MaterialName = "S235", MaxStress = 60e6 };
            data.Plates[5] = new PlateCheckResData { Name = "IP", MaterialName = "S235", MaxStress = 10e6 };
            return new ConnectionResult { Results = data };
        }

        [Fact]
        public void ConnectionStatusNeedsSummaryEntriesThatAllPassed()
        {
            var result = Result();
            var viewModel = new ConnectionResultViewModel { Results = result };
            Assert.False(viewModel.Status);

            result.Results.Summary[1] = new SummaryCheckResData { CheckStatus = true };
            Assert.True(viewModel.Status);
            result.Results.Summary[2] = new SummaryCheckResData { CheckStatus = false };
            Assert.False(viewModel.Status);
        }
    }
}
