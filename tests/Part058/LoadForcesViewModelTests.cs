using System.Collections.Generic;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.ViewModels;
using Xunit;
using R = Pelvilor.Resources.Properties.Resources;

namespace ZalveVan.Tests.Part058
{
    public class LoadForcesViewModelTests
    {
        static LoadForcesViewModel Dialog(params LoadForce[] loads) =>
            new LoadForcesViewModel(loads, 6.0, false, CountryCode.DE, new List<TypeOfUILoadCase> { TypeOfUILoadCase.PDL, TypeOfUILoadCase.PSN });

        [Fact]
        public void TheDialogTurnsTheStoredRecordsOfOneLoadIntoOneRowAndBack()
        {
            var dialog = Dialog(
                new LoadForce { Index = 1, DistanceToPrevious = 1.0, Value = 1000, TypeOfLoadCase01 = TypeOfUILoadCase.PDL },
                new LoadForce { Index = 1, DistanceToPrevious = 1.0, Value2 = 500, TypeOfLoadCase02 = TypeOfUILoadCase.PSN },
                new LoadForce { Index = 2, DistanceToPrevious = 2.0, Value = 1500, TypeOfLoadCase01 = TypeOfUILoadCase.PDL });

            Assert.Equal(2, dialog.LoadForces.Count);
            Assert.Equal((1000.0, 500.0), (dialog.LoadForces[0].ValuePDL, dialog.LoadForces[0].ValuePSN));
            var records = dialog.LoadForces.SelectMany(row => row.ToLoadForce()).ToList();
            Assert.Equal(new[] { 1.0, 0.0, 2.0 }, records.Select(r => r.DistanceToPrevious));
        }

        [Fact]
        public void TheDialogRejectsLoadsTooCloseNegativeTooLargeOrOffTheBeam()
        {
            var dialog = Dialog(new LoadForce { Index = 1, DistanceToPrevious = 1.0, Value = 1000, TypeOfLoadCase01 = TypeOfUILoadCase.PDL });
            var row = dialog.LoadForces[0];
            (double, string)[] distances = { (0.1, R.LoadForcesMinDistance1st), (6.5, R.LoadForcesOutOfBeam), (5.9, R.LoadForcesMinDistance1st), (1.0, null) };
            foreach (var (distance, error) in distances)
            {
                row.DistanceToPrevious = distance;
                Assert.Equal(error, dialog.ValidationError);
            }

            row.ValuePDL = -5;
            Assert.Equal(R.LoadForceNegativeValueError, dialog.ValidationError);
            row.ValuePDL = 1000;
            row.Value = 3000;
            Assert.Equal(R.LoadForceMaxValue, dialog.ValidationError);
            row.Value = 1000;

            dialog.LoadForces.Add(new LoadForceViewModel { DistanceToPrevious = 0.1 });
            Assert.Equal(R.LoadForcesMinDistance, dialog.ValidationError);
        }
    }
}
