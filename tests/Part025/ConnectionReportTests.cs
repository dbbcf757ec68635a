using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using CI.SceneDrw2D;
using ConModeler.ConnectionPlugIn;
using ConModeler.Report.HtmlReport;
using ConModeler.Report.HtmlReport.AISC.Formulas;
using ConModeler.Report.HtmlReport.AISC.Formulas.Bolt;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.ConnectionCheck.Detailing;
using PrideZa.ConnectionCheckHK;
using PrideZa.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;
using ZalveVan.Tests.Part038;

namespace ZalveVan.Tests.Part025
{
    /// <summary>
    /// The report of a checked connection. Its tables write their values through WPF's value
    /// converters, which do not run here: the tests cover what lies beneath them, the results sorted
    /// into the report's tables and the code's choice of its report, formulas and bearing area.
    /// </summary>
    public class ConnectionReportTests
    {
        /// <summary>The connection item the report reads: its header and what its model holds.</summary>
        private sealed class Item : IConnEditorItem, IConnectionDataRepository, IConnectionEditorContext
        {
            public ConnectionDataContract DataWs { get; } = new ConnectionDataContract();

            public IUnityContainer Container { get; } = new UnityContainer();

            public IConnectionEditorContext ActualContext => this;

            public SyneLin.ConnectionService.IConnectionOperations ConnectionOperations => null;

            public IConnectionModel ConnectionModel => null;

            public CI.ApplicationSettings.PreDesign.PreferredRounding Rounding => default;

            public bool AreStandoffAnchors() => false;

            public bool IsBasePlateForceTransferedByShearOrShearIron() => false;

            public bool IsBasePlateForceTransferedByShearLugOnly() => true;

            public Scene2D CheckResultsScene(CheckSetupData drawingSetup, ConnectionDrawingSetup drawSetup, CheckResultsData checkResultsData) => new Scene2D();

            public CheckResultsData GetCheckResultsDataSaved(CheckSetupData setup) => null;
        }

        private static CheckCalculatorHK Calculator()
        {
            var settings = new CheckServices.Settings<SteelHKG>();
            return new CheckCalculatorHK(CheckServices.CodeBridge(), CheckServices.Editions(), settings, DetailingFactory.CreateConstraints(CodeType.HK, settings));
        }

        /// <summary>An M20 8.8 bolt through two 10 mm plates in one load case, checked by the Hong Kong code.</summary>
        private static BoltCheckResDataExt CheckedBolt(double tension, double shear)
        {
            var (data, loads) = JointModel.BoltedJoint(tension, shear);
            return (BoltCheckResDataExt)Calculator().CheckBolts(data, loads, null)[1];
        }

        /// <summary>The bolt's result as the modeller keeps it for its report.</summary>
        private static BoltCheckResData Kept(BoltCheckResDataExt bolt, string name) => new BoltCheckResData
        {
            Name = name,
            LoadCaseId = bolt.LoadCaseId,
            LoadCase = bolt.LoadCase,
            BoltTensionForce = bolt.BoltTensionForce,
            BoltShearForce = bolt.BoltShearForce,
            BoltTensionResistance = bolt.BoltTensionResistance,
            BoltShearResistance = bolt.BoltShearResistance,
            UnityCheckTension = bolt.UnityCheckTension,
            UnityCheckShearMax = bolt.UnityCheckShearMax,
            InteractionTensionShear = bolt.InteractionTensionShear,
            MaxUnityCheck = bolt.MaxUnityCheck,
            CheckStatus = bolt.CheckStatus
        };

        [Fact]
        public void CheckedHkConnectionsResultsStandInTheTablesOfItsReport()
        {
            var item = new Item();
            item.DataWs.HeaderData.DesignCode = CodeType.HK;
            var results = new CheckResultsData();
            results.Bolts[2] = Kept(CheckedBolt(150e3, 0.0), "B2");
            results.Bolts[1] = Kept(CheckedBolt(30e3, 50e3), "B1");
            results.Welds[3] = new WeldCheckResData { Name = "W1", LoadCase = "ULS", Fn = 140e6, Rnd = 186e6, UnityCheckStress = 0.75, MaxUnityCheck = 0.75, CheckStatus = true };
            results.Welds[4] = new WeldCheckResData { Name = "W2", LoadCase = "ULS", Fn = 90e6, Rnd = 186e6, UnityCheckStress = 0.48, MaxUnityCheck = 0.48, CheckStatus = true };
            results.ConcreteBlocks[5] = new ConcreteBlockCheckResData { Name = "CB", LoadCase = "ULS", AverageStress = 8e6, CrtBearingStrength = 18e6, UnityCheckStress = 0.44 };

            var model = new ConnItemReportModel(item, results, new ReportSetupData(), CultureInfo.InvariantCulture, Path.GetTempPath());

            // The code's report: the facade of the Hong Kong tables.
            Assert.Equal(CodeType.HK, model.GetCodeType());
            Assert.IsType<CheckResultsReport>(new CodeObjFactory(model.GetCodeType()).CreateCheckResultsReport());

            // The bolts' table, in the order of the results' keys, with the values the checks gave.
            Assert.Equal(new[] { "B1", "B2" }, model.BoltResults.Select(r => r.Name));
            var b1 = (BoltCheckResData)model.BoltResults[0];
            Assert.Equal("ULS", b1.LoadCase);
            Assert.Equal(30e3 / b1.BoltTensionResistance, b1.UnityCheckTension, 9);
            Assert.True(b1.CheckStatus);
            Assert.False(model.BoltResults[1].CheckStatus);

            // The welds' detail chapter starts from the most used weld; the concrete block has its table.
            Assert.Equal("W1", model.ExtremeWeldResult.Name);
            Assert.Equal("CB", model.ConcreteBlockResults.Single().Name);
            Assert.Empty(model.BoltResultsPre);
            Assert.Empty(model.BoltResultsAnchor);
        }

        [Fact]
        public void EachCodeGivesItsReportCodeReferencesAndBearingRule()
        {
            Assert.IsType<ConModeler.Report.HtmlReport.EN.CheckResultsReportEN>(new CodeObjFactory(CodeType.EN).CreateCheckResultsReport());
            Assert.IsType<SyneLin.ConnectionCalculator.CrtBlockSupportAreas.CrtBlockSupportAreaCalculators.CrtBlockSupportAreaCalculatorIS>(new CodeObjFactory(CodeType.IND).GetCrtBlockSupportAreaCalculator());

            // The American references follow the subcode the checks ran with: AISC 360-10 or 360-16.
            var previous = CheckDispatcherExternal.AiscSubcode;
            try
            {
                CheckDispatcherExternal.AiscSubcode = AmericanSubcode.AISC_ASD_360_10;
                Assert.Equal("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC10", new CodeObjFactory(CodeType.AISC).GetResourceManager().BaseName);
                Assert.IsType<BoltFormulasASD>(AiscSubcodeFormulasFactory.GetFormulasGenerator<IBoltFormulasGeneratorAISC>());
                CheckDispatcherExternal.AiscSubcode = AmericanSubcode.AISC_LRFD_360_16;
                Assert.Equal("ConModeler.Report.HtmlReport.Resources.CodeReferences.AISC16", new CodeObjFactory(CodeType.AISC).GetResourceManager().BaseName);
                Assert.IsType<BoltFormulasLRFD>(AiscSubcodeFormulasFactory.GetFormulasGenerator<IBoltFormulasGeneratorAISC>());
            }
            finally
            {
                CheckDispatcherExternal.AiscSubcode = previous;
            }

            // A base plate with a shear lug under an ASD subcode, which has no shear lug formulas: the report gives its note.
            try
            {
                CheckDispatcherExternal.AiscSubcode = AmericanSubcode.AISC36016_ASD;
                string html = new ConModeler.Report.HtmlReport.AISC.Formulas.BasePlateShear.BasePlateShearFormulasAISC().GetFormulas(new BasePlateShearCheckResData { ShearIronApplied = true });
                Assert.Contains(ConModeler.Report.HtmlReport.Resources.Explanations.AiscAsdShearLugInfo, html);
            }
            finally
            {
                CheckDispatcherExternal.AiscSubcode = previous;
            }

            // A code with no generator for a connection type gives none, and the report writes no formulas for it.
            Assert.Null(new CodeObjFactory(CodeType.None).GetFormulasGenerator(PrideZa.ConnectionBasicTypes.Data.ConnOutputType.Bolt));

            // The Hong Kong code has no reference tables; the EN code no weld detailing reference.
            Assert.Throws<NotSupportedException>(() => new CodeObjFactory(CodeType.HK).GetResourceManager());
            Assert.Equal(string.Empty, new CodeObjFactory(CodeType.EN).GetDetailingCodeReference(ConnectorType.Weld));
        }
    }
}
