using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.Purlins.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part058
{
    public class LoadForceViewModelTests
    {
        [Fact]
        public void APointLoadRowIsStoredAsOneRecordPerLoadCaseWithTheDistanceOnTheFirst()
        {
            var source = new LoadForce { DistanceToPrevious = 1.5, Value = 2000, TypeOfLoadCase01 = TypeOfUILoadCase.PDL, BayIndex = 2, Index = 3 };
            var row = new LoadForceViewModel(0, source, new List<TypeOfUILoadCase>(), CountryCode.DE);
            Assert.True(row.IsInitialized);
            row.ValuePSN = 500;

            var records = row.ToLoadForce();
            Assert.Equal(2, records.Count);
            Assert.Equal((TypeOfUILoadCase.PDL, 1.5, 2000.0, 2, 3), (records[0].TypeOfLoadCase01, records[0].DistanceToPrevious, records[0].Value, records[0].BayIndex, records[0].Index));
            Assert.Equal((TypeOfUILoadCase.PSN, 0.0, 500.0), (records[1].TypeOfLoadCase02, records[1].DistanceToPrevious, records[1].Value2));

            Assert.Empty(new LoadForceViewModel().ToLoadForce());
        }
    }
}
