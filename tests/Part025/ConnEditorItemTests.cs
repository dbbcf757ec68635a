using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Libraries.CrossSection;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part025
{
    public class ConnEditorItemTests
    {
        /// <summary>The editor's host: its container with the section factory and the connection builder the item resolves.</summary>
        private sealed class Owner : IConnEditorItemOwner
        {
            public IUnityContainer Container { get; } = new UnityContainer()
                .RegisterInstance<ICssFactory>(new CssFactory(null, null))
                .RegisterInstance<IConnectionBuilder>(new ConnectionBuilder(new ScriptEngineFactory(), null));

            public LibCommandFactory LibCmdFactory => null;

            public IConnectionIO InputOutputManager => null;

            public PaletteSettingData PaletteSettings => null;
        }

        [Fact]
        public void CheckResultsGoToTheOpenModelInPercent_BoltsWithPreloadedOnes()
        {
            var item = new ConnEditorItem(new Owner(), null, null);
            item.ConnectionOperations.ConnectionModel = new ConnectionModel { Name = "C1" };
            var results = new CheckResultsData();
            results.Summary[1] = new SummaryCheckResData { Name = "Bolts", CheckValue = 0.8, CheckStatus = true };
            results.Plates[2] = new PlateCheckResData { Name = "P1", MaxStrain = 0.0025, MaxStress = 235e6, Items = new List<int> { 7 } };
            results.Bolts[3] = new BoltCheckResData { Name = "B1", MaxUnityCheck = 0.8 };
            results.PreBolts[4] = new BoltCheckResData { Name = "B2", MaxUnityCheck = 0.5 };

            item.GetIOMCheckRes(results, out ConnectionCheckRes res);

            Assert.Equal("C1", res.Name);
            Assert.Equal(80, res.CheckResSummary.Single().CheckValue, 9);
            var plate = res.CheckResPlate.Single();
            Assert.Equal(25, plate.MaxStrain, 9);
            Assert.Equal(235, plate.MaxStress, 9);
            Assert.Equal(new[] { 7 }, plate.Items);
            Assert.Equal(new[] { "B1", "B2" }, res.CheckResBolt.Select(b => b.Name));
            Assert.Equal(50, res.CheckResBolt[1].UnityCheck, 9);
            Assert.Contains("<Name>C1</Name>", item.SerializeObject(res, typeof(ConnectionCheckRes)).ToString());
        }
    }
}
