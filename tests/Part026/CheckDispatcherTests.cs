using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using AnalysisModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using GALVENO.Results;
using PrideZa.ConnectionBasicTypes.Data;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using Xunit;

namespace ZalveVan.Tests.Part026
{
    public class CheckDispatcherTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "CheckDispatcherTests_" + Guid.NewGuid().ToString("N"));

        /// <summary>An interface as the checks read it: its members as the test sets them, by name, and a finite-element side's load factor from the solver's results.</summary>
        public class Fake : DispatchProxy
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                if (targetMethod.Name.StartsWith("set_"))
                {
                    Values[targetMethod.Name.Substring(4)] = args[0];
                    return null;
                }
                if (Values.TryGetValue(targetMethod.Name.StartsWith("get_") ? targetMethod.Name.Substring(4) : targetMethod.Name, out object value))
                {
                    return value;
                }
                if (targetMethod.Name == nameof(IConItemFEM.GetLoadFactor))
                {
                    return new K2Results().GetLoadFactor((IAnalysisModel)args[0]);
                }
                throw new InvalidOperationException(targetMethod.Name);
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>A connection item whose analysis model maps plate 10 to shells 1 and 2, and whose cases 1 and 2 have solver folders.</summary>
        private (IConItemFEM Fem, IConnectionModel Model) Item()
        {
            var fem = DispatchProxy.Create<IConItemFEM, Fake>();
            var results = new SolverResultManager();
            foreach (TypeResults kind in new[] { TypeResults.StrainsOnXfem, TypeResults.StressesOnXfem, TypeResults.Displacements })
            {
                results.RegistreResultsLocation(kind, new K2Results());
            }
            ((Fake)(object)fem).Values[nameof(IConItemFEM.ResultManagerFEM)] = results;
            fem.AnalysisModel = AnalysisModelK2.GetInstance(Path.Combine(dir, "model"));
            fem.NasPaths = new Dictionary<int, string> { [1] = Path.Combine(dir, "1", "SolverInput.nas"), [2] = Path.Combine(dir, "2", "SolverInput.nas") };
            fem.AnalysisModel.MapStructuralElem2D[10] = new List<IFemElement2D> { new FemElement2D { ID = 1, IdNode0 = 1, IdNode1 = 2, IdNode2 = 3 }, new FemElement2D { ID = 2, IdNode0 = 3, IdNode1 = 4, IdNode2 = 5 } };
            var model = new ConnectionModel();
            model.Plates[10] = new Plate { UniqueId = 10, Name = "EP1", Thickness = 0.02, Material = new MatSteel { Name = "S355", fy = 355e6 } };
            return (fem, model);
        }

        /// <summary>The status file of a case's solver run, with its results of each kind: (id, node, values).</summary>
        private void Solved(IConItemFEM fem, int idCase, params (string Kind, (int Id, int Node, string Values)[] Items)[] kinds)
        {
            string nasPath = fem.NasPaths[idCase];
            Directory.CreateDirectory(Path.GetDirectoryName(nasPath));
            var status = new XElement("Status", new XElement("Caption", "done"), new XElement("Id", 1), new XElement("MsgType", "msg"), new XElement("StopReason", "didNotStop"));
            foreach (var kind in kinds)
            {
                status.Add(new XElement(kind.Kind, kind.Items.Select(i => new XElement("Item", new XAttribute("Id", i.Id), new XAttribute("Node", i.Node), new XAttribute("Values", i.Values)))));
            }
            status.Save(Path.ChangeExtension(nasPath, AnalysisModelK2.SolverErrFileExt));
        }

        [Fact]
        public void PlatesStrain_KeepsEachPlatesCaseOfHighestStrain_ChecksItAgainstTheLimit_AndReadsItsContactStress()
        {
            var (fem, model) = Item();
            Solved(fem, 1, ("PlateStrains", new[] { (1, 1, "300e6 0.002"), (2, 4, "350e6 0.01") }), ("ContactStresses", new[] { (2, 5, "40e6") }));
            Solved(fem, 2, ("PlateStrains", new[] { (1, 2, "360e6 0.06") }), ("ContactStresses", new[] { (1, 1, "25e6"), (2, 3, "12e6") }));
            var cases = new Dictionary<int, ConnectionCalcCase> { [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" }, [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" } };
            var checkData = new CheckResultsData();
            var dispatcher = new CheckDispatcher(new ConnectionAnalysisSetup(null) { PlasticStrainLimit = 0.05 }, checkData, null, fem) { ConnectionModel = model };

            dispatcher.SetCheckResultsStrain(checkData.Plates, new Dictionary<int, ConnectionCalcCase> { [1] = cases[1] });
            var plate = checkData.Plates[10];
            Assert.Equal(("EP1", "S355", 1, 350e6, 0.01), (plate.Name, plate.MaterialName, plate.LoadCaseId, plate.MaxStress, Math.Round(plate.MaxStrain, 6)));
            Assert.True(plate.CheckStatus);

            dispatcher.SetCheckResultsStrain(checkData.Plates, cases);
            dispatcher.SetCheckResultsContactStress(checkData.Plates);
            plate = checkData.Plates[10];
            Assert.Equal(("LE2", 0.06, 25e6), (plate.LoadCase, Math.Round(plate.MaxStrain, 6), plate.ContactStress));
            Assert.False(plate.CheckStatus);
            Assert.Equal(1.2, plate.MaxUnityCheck, 5);

            // The material is listed once with its limit; its design strength is fy / γM0.
            checkData.Plates[12] = new PlateCheckResData { Id = 12, MaterialName = "S355", MaterialFy = 355e6 };
            dispatcher.SetCheckResultsStrainInfo(checkData.Plates, checkData.PlatesInfo, 0.05);
            dispatcher.SetCheckResultProject(checkData, new ConnectionAnalysisSetup(null) { GammaM0 = 1.25 });
            Assert.Equal(new[] { ("S355", 355e6, 0.05) }, checkData.PlatesInfo.Values.Select(i => (i.Name, i.MaterialFy, i.LimitPlasticStrain)));
            Assert.Equal(284e6, checkData.Plates[10].MaterialDesignFy, 3);
        }

        [Fact]
        public void LocalDeformation_OfAMembersPlatesAgainstItsReferenceNode_KeepsTheWorstCase_WithinAShareOfTheSectionSize()
        {
            var (fem, model) = Item();
            var beam = new ConnectedBeam { Id = 3, UniqueId = 3, Name = "B1", CrossSection = new CssFactory(null, null).CreateRectangle(0.2, 0.4, null) };
            beam.Plates[10] = model.Plates[10];
            model.Beams[3] = beam;
            fem.AnalysisModel.MapBeamReferenceNode[3] = new Node { Id = 9 };
            Solved(fem, 1, ("Displacements", new[] { (9, 0, "0.01 0 0"), (4, 0, "0.02 0 0") }));
            Solved(fem, 2, ("Displacements", new[] { (9, 0, "0.01 0 0"), (2, 0, "0.01 0.016 0"), (5, 0, "0.01 0 0.004") }));
            var cases = new Dictionary<int, ConnectionCalcCase> { [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" }, [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" } };
            var checkData = new CheckResultsData();
            var setup = new ConnectionAnalysisSetup(null) { LimitDeformationCheck = true };
            var dispatcher = new CheckDispatcher(setup, checkData, null, fem) { ConnectionModel = model };

            dispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, cases, 0.03);

            // Case 1 moves the plate 0.01 from its member (0.025 of the 0.4 section), case 2 0.016 (0.04).
            var deformation = checkData.PlatesDeformation[3];
            Assert.Equal(("LE2", 0.4, 0.012), (deformation.LoadCase, deformation.Csize, Math.Round(deformation.LimitDeformation, 6)));
            Assert.Equal(0.016, deformation.MaxDeformation, 6);
            Assert.False(deformation.CheckStatus);
            setup.LimitDeformationCheck = false;
            checkData.PlatesDeformation.Clear();
            dispatcher.SetCheckResultsLocalDeformation(checkData.PlatesDeformation, cases, 0.03);
            Assert.Empty(checkData.PlatesDeformation);
        }

        [Fact]
        public void Stiffness_OfTheAnalysedMembersMoment_ByItsRotation_IsClassedBetweenThePinnedAndTheFramesRigidBound()
        {
            var (fem, model) = Item();
            var css = new CssFactory(null, null).CreateRectangle(0.2, 0.4, null);
            var beam = new ConnectedBeam { Id = 3, UniqueId = 3, Name = "B1", CrossSection = css, Material = new MatSteel { E = 210e9 }, LCS = new Matrix44() };
            model.Beams[3] = beam;
            double length = 16 * 210e9 * css.CssCharact.Ix / 6e7;
            model.ConnectionData.BeamProperties.Add(3, new CreateSegmentCommandData { TheoreticalLengthY = length });
            ((Fake)(object)fem).Values[nameof(IConItemFEM.GetAnalysedMember)] = beam;
            fem.AnalysisModelStiffness = AnalysisModelK2.GetInstance(dir, "SolverInput.nas");
            fem.AnalysisModelStiffness.MapBeamReferenceNode[3] = new Node { Id = 9 };
            Solved(fem, 1, ("Rotations", new[] { (9, 0, "0 0.001 0") }));
            Solved(fem, 2, ("Rotations", new[] { (9, 0, "0 1 0") }));
            var cases = new Dictionary<int, ConnectionCalcCase> { [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" }, [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" } };
            foreach (var calcCase in cases.Values)
            {
                calcCase.ForcesOnSegments.Add(new InternalForceOnSegmentData { BeamSegmentId = 3, My = 60e3 });
            }
            var setup = new ConnectionAnalysisSetup(null);
            var checkData = new CheckResultsData();
            var dispatcher = new CheckDispatcher(setup, checkData, null, fem) { ConnectionModel = model };

            dispatcher.SetCheckResultStifffness(checkData, setup, cases);
            setup.StiffnessFrameBraced = true;
            dispatcher.SetCheckResultStifffness(checkData, setup, new Dictionary<int, ConnectionCalcCase> { [1] = cases[1] });

            // 6e7 lies between 8 and 25 E I / L, far above a pinned joint's 0.5 E I / L in LE1, below it in LE2.
            Assert.Equal(new[] { ("LE1", "Semi-rigid"), ("LE2", "Pinned"), ("LE1", "Rigid") }, checkData.Stiffness.Values.Select(s => (s.LoadCase, s.KyzClassification)));
            Assert.Equal(6.0, checkData.Stiffness[0].Kyz / 1e7, 4);
        }

        [Fact]
        public void TimberBoltForces_TakeEachBoltsCaseOfLargestShear_AndTheAngleOfItsMostLoadedPlaneToTheMembersGrain()
        {
            var (fem, model) = Item();
            var timber = new Plate { UniqueId = 11, Name = "wood", Material = DispatchProxy.Create<IMatTimber, Fake>() };
            var beam = new ConnectedBeam { Id = 3, UniqueId = 3, Name = "T1", LCS = new Matrix44() };
            beam.Plates[11] = timber;
            model.Beams[3] = beam;
            var grid = new FastenerGrid { Name = "BG1", LCS = new Matrix44() };
            grid.Parts.Add(new FastenerGridPart(model.Plates[10]));
            grid.Parts.Add(new FastenerGridPart(timber));
            var bolt = DispatchProxy.Create<IConnector, Fake>();
            ((Fake)(object)bolt).Values[nameof(IConnector.UniqueId)] = 21;
            ((Fake)(object)bolt).Values[nameof(IConnector.Properties)] = new ConnectorProperties { BoltAssemblyName = "M16 4.6" };
            grid.Connectors.Add(bolt);
            model.FastenerGrids[20] = grid;
            var results = (SolverResultManager)fem.ResultManagerFEM;
            results.RegistreResultsLocation(TypeResults.InternalForces, new K2Results());
            Solved(fem, 1, ("BoltForces", new[] { (21, 0, "500 0 -3 0 0 0"), (21, 1, "200 4 0 0 0 0") }));
            Solved(fem, 2, ("BoltForces", new[] { (21, 0, "900 0 -3.5 0 0 0") }));
            var cases = new Dictionary<int, ConnectionCalcCase> { [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" }, [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" } };
            var checkData = new CheckResultsData();

            new CheckDispatcher(null, checkData, null, fem) { ConnectionModel = model }.SetCheckResultsBoltsTimberForces(checkData, cases, null);

            // Plane 1's 4 along the grid's y stands across the member's x axis; LE2's 3.5 along it is less.
            var result = checkData.BoltsTimber[21];
            Assert.Equal(("BG1-1", "M16 4.6", "LE1", 4.0, 500.0), (result.Name, result.BoltAssemblyName, result.LoadCase, result.BoltShearForce, result.BoltTensionForce));
            Assert.Equal(Math.PI / 2, result.Angle, 6);
            checkData.BoltsTimber.Clear();
            new CheckDispatcher(null, checkData, null, fem) { ConnectionModel = model }.SetCheckResultsBoltsTimberForces(checkData, new Dictionary<int, ConnectionCalcCase> { [2] = cases[2] }, null);
            Assert.Equal(0.0, checkData.BoltsTimber[21].Angle, 6);
        }

        [Fact]
        public void Summary_GivesEachKindOfCheckItsWorstResult_AndFailsAKindWithAFailedResult()
        {
            var checkData = new CheckResultsData();
            checkData.Analysis[1] = new AnalysisCheckResData { AppliedLoadPercentage = 1.0, CheckStatus = true };
            checkData.Analysis[2] = new AnalysisCheckResData { AppliedLoadPercentage = 0.85, CheckStatus = false };
            checkData.Plates[10] = new PlateCheckResData { MaxStrain = 0.012, CheckStatus = true };
            checkData.Bolts[1] = new BoltCheckResData { MaxUnityCheck = 0.5, CheckStatus = true };
            checkData.PreBolts[2] = new BoltCheckResData { MaxUnityCheck = 1.2, CheckStatus = false };
            checkData.Welds[3] = new WeldCheckResData { MaxUnityCheck = 0.9, CheckStatus = true };

            CheckDispatcher.SetCheckResultSummary(checkData, new ConnectionAnalysisSetup(null) { PlasticStrainLimit = 0.05 }, new ConnectionHeaderData(), null);

            var lines = checkData.Summary.Values.Select(s => (s.UnityCheckMessage, s.CheckStatus)).ToList();
            Assert.Equal(new[] { ("85.0%", false), ("1.2 < 5.0%", true), ("120.0 > 100%", false), ("90.0 < 100%", true) }, lines);
        }

        [Fact]
        public void ReactionResultant_SumsTheSupportsForces_AndTheirMomentsAboutTheOrigin()
        {
            var (fem, _) = Item();
            Solved(fem, 1, ("Reactions", new[] { (1, 0, "0 0 10 0 0 0"), (2, 0, "0 0 -4 1 0 0") }));
            IAnalysisModel analysisModel = fem.AnalysisModel;
            analysisModel.Directory = Path.GetDirectoryName(fem.NasPaths[1]);
            analysisModel.MapedNodes[1] = new Point3D(2, 0, 0);
            analysisModel.MapedNodes[2] = new Point3D(0, 3, 0);
            float[] reactions = null;

            CheckDispatcher.ReactionResultant(analysisModel, ref reactions);

            // Node 1's 10 in Z at x = 2 gives My = -20; node 2's -4 in Z at y = 3 gives Mx = -12, with its own 1.
            Assert.Equal(new float[] { 0, 0, 6, -11, -20, 0 }, reactions);
            analysisModel.Directory = Path.GetDirectoryName(fem.NasPaths[2]);
            float[] none = null;
            CheckDispatcher.ReactionResultant(analysisModel, ref none);
            Assert.Null(none);
        }

        [Fact]
        public void PlateAndWeldDeformed_WhenANodeOfTheirsMovesFurtherThanTheModelMeasures()
        {
            var (fem, _) = Item();
            IAnalysisModel analysisModel = fem.AnalysisModel;
            analysisModel.MapedNodes[1] = new Point3D(0, 0, 0);
            analysisModel.MapedNodes[9] = new Point3D(0.3, 0.4, 0);
            analysisModel.MapStructuralElem2D[20] = new List<IFemElement2D> { new FemElement2D { ID = 3, IdNode0 = 6, IdNode1 = 7, IdNode2 = 8 } };
            var dxyz = new Dictionary<int, IPoint3D> { [4] = new Point3D(0.4, 0, 0), [9] = new Point3D(0, 0, 0.6) };

            Assert.False(CheckDispatcher.PlateDeformed(10, dxyz, analysisModel));
            Assert.False(CheckDispatcher.WeldDeformed(20, dxyz, new Dictionary<int, IList<int>>(), analysisModel));
            Assert.True(CheckDispatcher.WeldDeformed(20, dxyz, new Dictionary<int, IList<int>> { [7] = new List<int> { 9 } }, analysisModel));
            dxyz[4] = new Point3D(0.4, 0.4, 0);
            Assert.True(CheckDispatcher.PlateDeformed(10, dxyz, analysisModel));
        }

        [Fact]
        public void WeldTitle_NamesTheJoinedParts_AMembersPlateWithItsMember()
        {
            var model = new ConnectionModel();
            var flange = new Plate { UniqueId = 5, Name = "tfl 1" };
            var beam = new ConnectedBeam { UniqueId = 1, Name = "B1" };
            beam.Plates[5] = flange;
            model.Beams[1] = beam;
            var weld = new ConnectionWeld { Name = "W1", Welded = new IWeldable[] { new Plate { UniqueId = 8, Name = "EP1" }, flange } };

            Assert.Equal("EP1 / B1-tfl 1", CheckDispatcher.WeldTitle(weld, model));
            Assert.Equal("W1", CheckDispatcher.WeldTitle(new ConnectionWeld { Name = "W1" }, model));
        }

        [Fact]
        public void BoltsInfo_ListsEachAssemblyOnce_AcrossTheBoltListsThatShareIt()
        {
            var checkData = new CheckResultsData();
            checkData.BoltsAnchor[1] = new BoltCheckResData { BoltAssemblyName = "M20 8.8", BoltTensionResistance = 141e3 };
            checkData.BoltsAnchor[2] = new BoltCheckResData { BoltAssemblyName = "M20 8.8", BoltTensionResistance = 99 };
            checkData.BoltsAnchorCompression[3] = new BoltCheckResData { BoltAssemblyName = "M20 8.8" };
            checkData.BoltsAnchorCompression[4] = new BoltCheckResData { BoltAssemblyName = "M24 8.8", BoltShearResistance = 135e3 };
            var dispatcher = new CheckDispatcher(null, checkData, null, null);

            dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchor, checkData.BoltsAnchorInfo);
            dispatcher.SetCheckResultsBoltsInfo(checkData.BoltsAnchorCompression, checkData.BoltsAnchorInfo);

            Assert.Equal(new[] { (0, "M20 8.8", 141e3, 0.0), (1, "M24 8.8", 0.0, 135e3) }, checkData.BoltsAnchorInfo.Select(i => (i.Key, i.Value.Name, i.Value.BoltTensionResistance, i.Value.BoltShearResistance)));
        }

        [Fact]
        public void TotalCapacity_FailsACaseWhoseAnalysisReachedLessThanTheFullLoad()
        {
            var (fem, _) = Item();
            fem.AnalysisModelTotal = AnalysisModelK2.GetInstance(dir, "SolverInput.nas");
            Solved(fem, 1);
            Solved(fem, 2);
            File.WriteAllText(Path.ChangeExtension(fem.NasPaths[1], AnalysisModelK2.SolverErrFileExt), "<Status><Id>1</Id><MsgType>msg</MsgType><StopReason>didNotStop</StopReason><LoadFactors>0.5 1.0 1.3</LoadFactors></Status>");
            File.WriteAllText(Path.ChangeExtension(fem.NasPaths[2], AnalysisModelK2.SolverErrFileExt), "<Status><Id>1</Id><MsgType>msg</MsgType><StopReason>didNotStop</StopReason><LoadFactors>0.5 0.85</LoadFactors></Status>");
            var checkData = new CheckResultsData();
            var cases = new Dictionary<int, ConnectionCalcCase> { [1] = new ConnectionCalcCase { Id = 1, Name = "LE1" }, [2] = new ConnectionCalcCase { Id = 2, Name = "LE2" } };

            new CheckDispatcher(null, checkData, null, fem).SetCheckResultTotal(checkData, null, cases, fem, null);

            Assert.Equal(new[] { ("LE1", 1.3, true), ("LE2", 0.85, false) }, checkData.TotalCapacity.Values.Select(t => (t.LoadCase, t.AppliedLoadPercentage, t.CheckStatus)));
        }
    }
}
