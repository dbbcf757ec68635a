using System;
using System.Collections.Generic;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Universal;
using Pelvilor.Universal;
using Xunit;

namespace ZalveVan.Tests.Part061
{
    /// <summary>
    /// A loaded Universal project item upgrades its module's data from older versions in place,
    /// and refuses a module name it does not know.
    /// </summary>
    public class UniversalProjectItemTests
    {
        [Fact]
        public void AnOldFacadeIsUpgradedToTheCurrentVersionWhenLoaded()
        {
            var data = new FacadeData
            {
                Version = 0,
                FlangeType = FlangeType.UnbracedFromTop,
                ConnectionData = new List<ConnectionData> { new ConnectionData { Name = "C1" }, new ConnectionData() },
                CalculationSettings = new CalculationSettingsUniversalModel { MedConnectionkReduction = 0 },
                CombinationsAndLoadCases = new CombinationsAndLoadCases(),
                LoadForces = new List<LoadForce>
                {
                    new LoadForce { TypeOfLoadCase01 = TypeOfUILoadCase.E, TypeOfLoadCase02 = TypeOfUILoadCase.E },
                    new LoadForce { TypeOfLoadCase01 = TypeOfUILoadCase.PWP, TypeOfLoadCase02 = TypeOfUILoadCase.PWU },
                },
            };
            var item = new UniversalProjectItem(nameof(Modules.Facade)) { Data = data };

            item.OnDeserialized();

            Assert.Equal(3, data.Version);
            Assert.Equal(new[] { "J1", "J2" }, data.ConnectionData.ConvertAll(c => c.Name));
            Assert.Equal(1.0, data.CalculationSettings.MedConnectionkReduction);
            Assert.True(data.IsLoadForces);
            Assert.Equal(TypeOfUILoadCase.Wfloor, data.LoadForces[0].TypeOfLoadCase01);
            Assert.Equal(TypeOfUILoadCase.Efloor, data.LoadForces[0].TypeOfLoadCase02);
            Assert.Equal(TypeOfUILoadCase.PWU, data.LoadForces[1].TypeOfLoadCase02);
            Assert.Equal(new[] { 1, 2 }, new[] { data.LoadForces[0].Index, data.LoadForces[1].Index });
            Assert.True(data.CalculationSettings.Distorsion);
            Assert.Equal(CheckedCond.All, data.CalculationSettings.CheckedConditions);
            Assert.Same(data.CalculationSettings, item.CalculationSettings());
        }

        [Fact]
        public void AnUnknownModuleIsRefused()
        {
            var item = new UniversalProjectItem("Staircase");

            Assert.Throws<NotSupportedException>(() => item.GetDataType());
            Assert.Throws<NotSupportedException>(() => item.OnDeserialized());
        }
    }
}
