using System;
using System.Linq;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Universal;
using Pelvilor.Universal.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    /// <summary>
    /// The Universal module's input view models: the load inputs reject negative values, the
    /// deflection limit defaults follow the country and system, and the options need a model.
    /// </summary>
    public class UniversalViewModelTests
    {
        [Fact]
        public void ANegativeLoadIsRejectedUntilItIsPositiveAgain()
        {
            var load = new LoadViewModel(CountryCode.CZ);

            load.DeadLoad = -1;

            Assert.True(load.HasErrors);
            Assert.NotEmpty(load.GetErrors(nameof(LoadViewModel.DeadLoad)).Cast<object>());

            load.DeadLoad = 200;

            Assert.False(load.HasErrors);
        }

        [Fact]
        public void TheDeflectionLimitDefaultsFollowTheCountryAndTheSystem()
        {
            Assert.Equal(350d, OtherViewModel.DefaultDeflectionLimit(CountryCode.PT, UniversalDataSystem.Floor));
            Assert.Equal(250d, OtherViewModel.DefaultDeflectionLimit(CountryCode.PT, UniversalDataSystem.Roof));
            Assert.Equal(150d, OtherViewModel.DefaultDeflectionLimit(CountryCode.IE, UniversalDataSystem.Floor));
            Assert.Equal(180d, OtherViewModel.DefaultDeflectionLimit2(CountryCode.IE, UniversalDataSystem.Floor));
            Assert.Equal(250d, OtherViewModel.DefaultDeflectionLimit(CountryCode.CZ, UniversalDataSystem.Wall));
            Assert.Equal(200d, OtherViewModel.DefaultDeflectionLimit2(CountryCode.CZ, UniversalDataSystem.Roof));
        }
    }
}
