using System;
using System.Collections.Generic;
using System.Reflection;
using Pelvilor.CalcController.Checks;
using Pelvilor.Common;
using Pelvilor.Common.Events;
using Pelvilor.Common.Tabs;
using Pelvilor.Common.Validation;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails;
using Pelvilor.SideRails.Services;
using Pelvilor.SideRails.ViewModels.Results;
using Pelvilor.SideRails.ViewModels.Validation;
using Prism.Events;
using Prism.Ioc;
using Prism.Unity;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part059
{
    public class SideRailsTests
    {
        /// <summary>Records what the module hands to the program's dispatcher.</summary>
        public class Recorder : DispatchProxy
        {
            public readonly List<(string Name, object[] Args)> Calls = new List<(string, object[])>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                Calls.Add((targetMethod.Name, args));
                return null;
            }
        }

        [Fact]
        public void TabPageServiceRejectsAnItemOfAnotherModule()
        {
            var container = new UnityContainerExtension(new UnityContainer());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            container.RegisterInstance(DispatchProxy.Create<ITabService, Recorder>());
            new SideRailsModule().RegisterTypes(container);
            var service = container.Resolve<ISideRailsTabPageService>();

            Assert.Throws<ArgumentException>(() => service.Open(DispatchProxy.Create<IProjectItem, Recorder>()));
        }

        [Fact]
        public void OpenedOldFileIsUpgradedToVersionFour()
        {
            var data = new SideRailsData2
            {
                Version = 0,
                CountryCode = CountryCode.CZ,
                OuterFlangeStability = StabilityRestriction.NonRestrained,
                CalculationSettings = new SideRailsCalculationSettings { SlendernessLimLower = new[] { 5.0, 6.0, 7.0 } },
            };
            var item = new SideRailsProjectItem { Data = data, Info = new ProjectInfo { Module = "Wall" } };

            item.OnDeserialized();

            Assert.Equal(4, data.Version);
            Assert.Equal(Modules.Wall, item.Module);
            Assert.Equal(SideRailsCalculationSettings.Default.SlendernessLimLower, data.CalculationSettings.SlendernessLimLower);
            Assert.True(data.CalculationSettings.Distorsion);
            Assert.NotEmpty(data.CombinationsAndLoadCases.LoadCases);
        }

        [Fact]
        public void AnOldNonRestrainedFileWithoutCalculationSettingsOpens()
        {
            var data = new SideRailsData2 { Version = 3, CountryCode = CountryCode.CZ, OuterFlangeStability = StabilityRestriction.NonRestrained };
            var item = new SideRailsProjectItem { Data = data, Info = new ProjectInfo { Module = "Wall" } };

            item.OnDeserialized();

            Assert.Equal(4, data.Version);
            Assert.Null(data.CalculationSettings);
        }

        private class Bays
        {
            [ValidateDelegateMinBayCount(nameof(GetBayCountMin))]
            public int BayCount { get; set; }

            private double GetBayCountMin() => 3;
        }

        [Fact]
        public void BayCountBelowTheMinimumIsRejectedWithTheBayMessage()
        {
            var property = typeof(Bays).GetProperty(nameof(Bays.BayCount));
            var validator = property.GetCustomAttribute<ValidateDelegateMinBayCountAttribute>().CreatePropertyValidator(new Bays(), property);

            Assert.True(validator.Validate(3.0));
            Assert.False(validator.Validate(2.0));
            Assert.True(validator.HasError);
            Assert.Equal(string.Format(Pelvilor.Resources.Properties.Resources.SS_ValidErr_NumberOfBays, 3.0), validator.Message);
        }

        [Fact]
        public void AResultRowWithoutFireDataStillGetsItsCriticalTemperatureTooltip()
        {
            var row = new ProfileResultViewModel(0);
            row.SetModel(new ProfileResult { Profile = "Z200/1.5" });
            row.CritFireResistance = 2;

            Assert.StartsWith(Pelvilor.Resources.Properties.Resources.VS_Criterium + " C2", row.TooltipCheckCriticalTemperature);
        }
    }
}
