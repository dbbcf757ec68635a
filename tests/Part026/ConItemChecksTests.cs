using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using AnalysisModel;
using CI.ApplicationSettings;
using CI.ApplicationSettings.FireDesign;
using CI.Geometry3D;
using CI.ProjectData;
using CI.StructModel.CodeEditions;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup.Steel.ECEN;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.SharedSettings;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class ConItemChecksTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ConItemChecksTests_" + Guid.NewGuid().ToString("N"));

        private sealed class DefaultSettings : ISteelSettingsProvider
        {
            public T Get<T>() where T : Steel => Activator.CreateInstance<T>();
        }

        private sealed class Owner : IConnEditorItemOwner
        {
            public IUnityContainer Container { get; } = new UnityContainer().RegisterInstance<ISteelSettingsProvider>(new DefaultSettings());

            public LibCommandFactory LibCmdFactory => null;

            public IConnectionIO InputOutputManager => null;

            public PaletteSettingData PaletteSettings => null;
        }

        /// <summary>
        /// The program's ConItemFEM, with the results manager its Initialize makes (the status file's
        /// reader for each kind), through which it reads the load factors; Initialize itself sets the
        /// results' presentation up through WPF converters, which do not load here.
        /// </summary>
        public class Fem : DispatchProxy
        {
            public ConItemFEM Item;

            public SolverResultManager Results = new SolverResultManager();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                switch (targetMethod.Name)
                {
                    case "get_" + nameof(IConItemFEM.ResultManagerFEM):
                        return Results;
                    case "get_" + nameof(IConItemFEM.ResultsData):
                        return new ResultsData(new ResultsSettings());
                    case nameof(IConItemFEM.GetLoadFactors):
                        return Results.GetReader(TypeResults.LoadFactors).GetLoadFactors((IAnalysisModel)args[0]);
                    default:
                        return targetMethod.Invoke(Item, args);
                }
            }
        }

        /// <summary>
        /// ConItemChecks as the connection editor makes it, with the calculator it chooses for the code.
        /// </summary>
        private sealed class Checks : ConItemChecks
        {
            public Checks(IConnItemPersitence data, IConItemFEM fem, ItemModel model, FireDesignService fireDesign)
                : base(data, fem, model.ScriptContext, model, null, fireDesign)
            {
            }

            public ICheckCalculator Calculator() => ConnectionChecker();
        }

        /// <summary>
        /// A connection to the code given, with two load effects analysed (cases 3 and 4, each in its
        /// folder); its checks.
        /// </summary>
        private (Checks Checks, IConItemFEM Fem, ItemModel Model) Connection(CodeType code, FireDesignService fireDesign = null)
        {
            var data = new ConnItemPersitence(new Owner(), new ConnectionDataContract());
            data.SetProjectWorkingDir(dir);
            data.DataWs.HeaderData.DesignCode = code;
            data.DataWs.HeaderData.CodeEditionData = new CodeEditionData();
            data.DataWs.Forces[1] = new InternalForcesData { Id = 1, BeamId = 5, IsBegin = true, N = -10000 };
            foreach (int id in new[] { 3, 4 })
            {
                data.DataWs.Loads[id] = new LoadEffectData { Id = id, Name = "LE" + id, IsActive = true, Purpose = LoadEffectData.ePurpose.Common, InternalForces = new List<int> { 1 } };
            }
            var model = new ItemModel(data);
            var item = new ConItemFEM(model) { AnalysisModel = AnalysisModelK2.GetInstance(Path.Combine(dir, "Archiv", data.ConnectionID.ToString())) };
            item.FullRegenerateCalcCases();
            var fem = DispatchProxy.Create<IConItemFEM, Fem>();
            ((Fem)(object)fem).Item = item;
            foreach (TypeResults kind in Enum.GetValues(typeof(TypeResults)))
            {
                ((Fem)(object)fem).Results.RegistreResultsLocation(kind, new K2Results());
            }
            return (new Checks(data, fem, model, fireDesign ?? new FireDesignService()), fem, model);
        }

        /// <summary>The status file of a solver run: its steps' load factors.</summary>
        private static void Solved(string nasPath, string loadFactors)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(nasPath));
            new XElement("Status", new XElement("Caption", "done"), new XElement("Id", 1), new XElement("MsgType", "msg"), new XElement("StopReason", "didNotStop"), new XElement("LoadFactors", loadFactors))
                .Save(Path.ChangeExtension(nasPath, AnalysisModelK2.SolverErrFileExt));
        }

        private sealed class FireSettings : ISteelFireDesignSettings
        {
            public SteelMaterialDegradationType MaterialDegradationSteelPlates { get; set; }

            public SteelMaterialDegradationType MaterialDegradationWelds { get; set; }

            public SteelMaterialDegradationType MaterialDegradationBolts { get; set; }
        }

        private sealed class AppSettings : IAppSettings
        {
            public object GetSettings(SettingsType type) => type == SettingsType.Fire ? new FireSettings() : null;
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        [Theory]
        [InlineData(CodeType.EN, typeof(PrideZa.ConnectionCheckEN.CheckCalculatorEN))]
        [InlineData(CodeType.AS, typeof(PrideZa.ConnectionCheckAUS.CheckCalculatorAUS))]
        [InlineData(CodeType.PRC, typeof(PrideZa.ConnectionCheckCHN.CheckCalculatorCHN))]
        public void Checks_TakeTheCodesCalculator_FromTheProgramsOwnAssembly(CodeType code, Type calculator)
        {
            var (checks, _, _) = Connection(code);

            Assert.IsType(calculator, checks.Calculator());
        }

        [Fact]
        public void GetCheckResultsDataNonconformity_ReportsTheAnalysisErrors_AndReadsNoCase()
        {
            var (checks, fem, model) = Connection(CodeType.EN);
            Solved(fem.NasPaths[3], "1");
            var context = (ScriptExecutionContext)model.ScriptContext;
            context.NonConformities.Add(new OperationError("mesh") { Description = "The plate cannot be meshed", IsAnalysis = true });
            context.NonConformities.Add(new OperationError("cut") { Description = "A cut failed", Severity = NonConformitySeverity.Warning, IsAnalysis = true });

            CheckResultsData results = checks.GetCheckResultsDataNonconformity(null);

            SummaryCheckResData line = Assert.Single(results.Nonconformity);
            Assert.Equal(("The plate cannot be meshed", false, SummaryCheckResData.MessageContext.Analysis), (line.TxtMessage, line.CheckStatus, line.MsgContext));
            Assert.Empty(results.Analysis);
            Assert.Empty(results.Summary);
        }

        [Fact]
        public void GetCheckResultsDataBuckling_TakesEachCasesPositiveFactorsAfterTheFirst_ElseItsFirstFactor()
        {
            var (checks, fem, _) = Connection(CodeType.AS);
            fem.AnalysisModelStability = AnalysisModelK2.GetInstance(Path.Combine(dir, "Stability"));
            fem.AnalysisModelStability.Nodes.Add(new Node());
            Solved(Path.Combine(Path.GetDirectoryName(fem.NasPaths[3]), "Stability", "SolverInput.nas"), "1 -2.5 8.5 12");
            Solved(Path.Combine(Path.GetDirectoryName(fem.NasPaths[4]), "Stability", "SolverInput.nas"), "1 -3 -4");
            var results = new CheckResultsData();

            checks.GetCheckResultsDataBuckling(results, null);

            var rows = results.Bucklings.OrderBy(b => b.Key).Select(b => (b.Value.LoadCaseId, b.Value.LoadCase, b.Value.Shape, b.Value.ShapeInx, b.Value.BuckligLoadCoefficient));
            Assert.Equal(new[] { (3, "LE3", 2, 1, 8.5), (3, null, 3, 2, 12.0), (4, "LE4", 1, 1, -3.0) }, rows);
        }

        [Fact]
        public void GetCheckResultsData_InFire_ReducesTheWeldsAndPlatesByTheTemperatureOfThePlatesTheyJoin()
        {
            var (checks, _, model) = Connection(CodeType.AS, new FireDesignService(new AppSettings()));
            model.ConnItemPersitence.DataWs.HeaderData.AnalysisCheck = ConnectionHeaderData.AnalysisCheckType.eFireResistance;
            var hot = new Plate { UniqueId = 1, Name = "EP1", Thickness = 0.02, Material = new MatSteel { Name = "S355", fy = 355e6 } };
            var cold = new Plate { UniqueId = 2, Name = "COL", Thickness = 0.02, Material = new MatSteel { Name = "S355", fy = 355e6 } };
            model.ConnectionModel.Plates[1] = hot;
            model.ConnectionModel.Plates[2] = cold;
            var weld = new ConnectionWeld { UniqueId = 3, Name = "W1", WeldType = WeldTypeCode.Fillet, Welded = new IWeldable[] { hot, cold } };
            weld.Geometry.Line1 = new PolyLine3D(new ISegment3D[] { new LineSegment3D(new Point3D(0, 0, 0), new Point3D(0.2, 0, 0)) });
            model.ConnectionModel.Welds[3] = weld;
            var component = new TemperatureComponent { Id = "T1", Temperature = 500 + 273.15 };
            component.Parts.Add(hot);
            model.ConnectionModel.ConnectionData.TemperatureComponents.Add(component);
            // The results of the code's checks, as the dispatch leaves them.
            var results = new CheckResultsData();
            results.Welds[3] = new WeldCheckResData { Id = 3, Fn = 100e3, Rnd = 200e3, MaxUnityCheck = 0.5, CheckStatus = true };
            results.Plates[1] = new PlateCheckResData { Id = 1, MaterialFy = 355e6 };
            results.Plates[2] = new PlateCheckResData { Id = 2, MaterialFy = 355e6 };

            checks.GetCheckResultsData(null, results);

            // EN 1993-1-2 at 500 degrees: kw 0.627 for the weld, ky 0.78 for the plate; the cold plate keeps its strength.
            WeldCheckResData w = results.Welds[3];
            Assert.True(w.FireDesign);
            Assert.Equal((773.15, 200e3 * 0.627, 100e3 / (200e3 * 0.627)), (w.FireTemperature, w.Rnd, w.MaxUnityCheck));
            Assert.Equal(355e6 * 0.78, results.Plates[1].MaterialFy, 3);
            Assert.Equal(355e6, results.Plates[2].MaterialFy, 3);
            Assert.Contains(results.Summary.Values, l => l.Name == ConModeler.Properties.Resources.Welds && Math.Abs(l.MaxUnityCheck - w.MaxUnityCheck) < 1e-9);
        }
    }
}
