using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using CI.StructModel;
using CI.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using GALVENO.Services.Common;
using PrideZa.ConnectionChecks.Service;
using PrideZa.OpenModelLink;
using SyneLin.MPRL;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;
using SyneLin.WsBase;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Mat;
using Unity;
using Xunit;
using OpenMember1D = SyneLin.OpenModel.Model.Member1D;
using OpenPoint3D = SyneLin.OpenModel.Geometry3D.Point3D;

namespace ZalveVan.Tests.Part021
{
    [Collection("SharedAppData")]
    public class OpenModelLinkTests
    {
        public OpenModelLinkTests()
        {
            SharedAppData.Container.RegisterInstance<IMprlManager>(new SyneLin.MprlManager.MprlManager());
        }

        /// <summary>A column (bearing, running on) and a beam ended at connection point 7, joined by an end plate and a stiffener.</summary>
        private static OpenModel Model(CountryCode code = CountryCode.ECEN)
        {
            var model = new OpenModel { OriginSettings = new OriginSettings { CountryCode = code, CheckEquilibrium = false } };
            model.Point3D.Add(new OpenPoint3D { Id = 3, X = 1, Y = 2, Z = 3 });
            model.Member1D.Add(new OpenMember1D { Id = 1, Name = "B1" });
            model.Member1D.Add(new OpenMember1D { Id = 2, Name = "C1" });
            model.MatSteel.Add(new MatSteel { Id = 1, Name = "S355", E = 200e9, G = 77e9, Poisson = 0.3, Fy = 350e6, Fu = 480e6 });
            var point = new ConnectionPoint { Id = 7, Name = "Knee", PointRef = new ReferenceElement { Id = 3 }, BearingMember = new ReferenceElement { Id = 2 } };
            point.ConnectedMember.Add(new ConnectedMember { MemberRef = new ReferenceElement { Id = 1 } });
            point.ConnectedMember.Add(new ConnectedMember { MemberRef = new ReferenceElement { Id = 2 }, IsContinuous = true });
            model.ConnectionPoint.Add(point);
            var connection = new ConnectionData { ConenctionPointId = 7 };
            connection.Plates.Add(new PlateData { Id = 1, Name = "EP1", Thickness = 0.02, Material = "S355" });
            connection.Plates.Add(new PlateData { Id = 2, Name = "STIFF1", Thickness = 0.01, Material = "S355" });
            model.Connections.Add(connection);
            return model;
        }

        [Fact]
        public void ConnectionDescribedToTheOpenModelIsStoredAndReadBack()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Part021-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // The host project's structure holds the connection point with its members, continuity unknown.
                var host = new SyneLin.IdeaProject.IdeaProject(new SyneLin.MprlManager.MprlManager()) { ServiceInputParam = new ServiceInputParam(new StructuralModel(), dir) };
                var hostPoint = Extension.CreateConnectionPoint(host.ServiceInputParam.StructuralModel.ContainerStorage.GetContainer<IConnectionPoint>(), 7);
                var hostColumn = new CI.StructModel.Structure.SteelStructure.ConnectedMember(hostPoint) { Member = new CI.StructModel.Structure.Member1D { Id = 2 } };
                hostPoint.ConnectedMembers().Add(hostColumn);
                string projectPath = Path.Combine(dir, "knee.ideaCon");

                new OpenModelLink().ImportAndStore(Model(), null, projectPath, 0, host, "FrameApp", null);

                string read = Path.Combine(dir, "read");
                ZipFile.ExtractToDirectory(projectPath, read);
                var project = ConnectionDataContractStorage.Load(read);
                var connection = Assert.Single(project.Connections).Value;
                Assert.Equal("Knee", connection.Header.Name);
                Assert.Equal(7, connection.Header.NodeId);
                Assert.Equal(CodeType.EN, connection.Header.DesignCode);
                Assert.False(connection.Header.CheckEquilibrium);
                // The bearing column first; the plates are imported operations with their thickness and steel.
                Assert.Equal(new[] { "C1", "B1" }, connection.Beams.Values.Select(b => b.Name));
                Assert.True(connection.Beams[2].IsBearing);
                Assert.Equal(new[] { "EP1", "STIFF1" }, connection.OpCommands.Values.Select(o => o.Name));
                Assert.All(connection.OpCommands.Values, o => Assert.True(o.Imported));
                Assert.Equal(0.02, connection.OpCommands[1].Data.ReadObject<SyneLin.WsLib.PlateMprlData>(PlateDataSubLib.PlateId).Thickness);
                // The open model's steel values, not the grade's defaults.
                Assert.Equal(350e6, project.Material[1].Data.ReadDouble(MaterialItemFactory.FyId));
                Assert.Equal(1, connection.Header.DefaultMaterialID);
                Assert.True(hostColumn.IsContinuous);
                string telemetry = File.ReadAllText(Path.Combine(read, PrideZa.Diagnostics.ProjItemsTelemetryStorage.TelemetryFileName));
                Assert.Contains($"{connection.Header.ConnectionID}\tCONNECTION\tImport\t{connection.Header.DesignCode}\tFrameApp", telemetry);
            }
            finally
            {
                if (Directory.Exists(dir))
                {
                    Directory.Delete(dir, true);
                }
            }
        }

        private static ConnData Connection(int imported, int user)
        {
            var connection = new ConnData();
            for (int id = 1; id <= imported + user; id++)
            {
                connection.OpCommands.Add(id, new OpCommandData { Id = id, Name = "Op" + id, Imported = id <= imported });
            }
            return connection;
        }

        [Fact]
        public void UserOperationsAreKeptOnlyWhenTheImportedOnesStillMatch()
        {
            var link = new OpenModelLink();
            Assert.Null(link.GetExistingUserOperations(Connection(0, 0), Connection(2, 0)));
            Assert.Null(link.GetExistingUserOperations(Connection(2, 0), Connection(2, 0)));
            // A member more or less in the new import: the user's operations no longer fit.
            Assert.Null(link.GetExistingUserOperations(Connection(5, 2), Connection(6, 0)));
            Assert.Equal(new[] { 6, 7 }, link.GetExistingUserOperations(Connection(5, 2), Connection(5, 0)).Keys);
        }

        [Fact]
        public void ReimportCarriesOverTheUsersOperationsBoltsAndMaterialsById()
        {
            var existing = new ConDataContract();
            var old = Connection(2, 1);
            existing.Connections.Add(1, old);
            existing.BoltAssembly.Add(5, new BoltAssemblyData { Id = 5, Data1 = "M16 8.8" });
            existing.BoltAssemblyForSerialization.Add(5, new BoltAssemblyData { Id = 5, Data1 = "M16 8.8" });
            // Id 1 is the imported S355 already, under another key; Id 9 is the user's own steel.
            existing.Material.Add(4, new MaterialData { Id = 1 });
            existing.Material.Add(9, new MaterialData { Id = 9 });
            existing.MaterialForSerialization.Add(9, new MaterialData { Id = 9 });

            var updated = new OpenModelLink().Import(Model(), null, existingDataContract: existing);

            var connection = Assert.Single(updated.Connections).Value;
            Assert.Equal(new[] { "EP1", "STIFF1", "Op3" }, connection.OpCommands.Values.Select(o => o.Name));
            Assert.Same(old.OpCommands[3], connection.OpCommands[3]);
            Assert.Equal("M16 8.8", updated.BoltAssembly[5].Data1);
            Assert.Single(updated.BoltAssemblyForSerialization);
            Assert.Equal(new[] { 1, 9 }, updated.Material.Keys);
            Assert.Equal(350e6, updated.Material[1].Data.ReadDouble(MaterialItemFactory.FyId));
            Assert.Equal(new[] { 1, 9 }, updated.MaterialForSerialization.Keys);
        }

        [Fact]
        public void ReimportStoresTheUsersOperations()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Part021-" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                var host = new SyneLin.IdeaProject.IdeaProject(new SyneLin.MprlManager.MprlManager()) { ServiceInputParam = new ServiceInputParam(new StructuralModel(), dir) };
                var existing = new ConDataContract();
                existing.Connections.Add(1, Connection(2, 1));
                string projectPath = Path.Combine(dir, "knee.ideaCon");

                new OpenModelLink().ImportAndStore(Model(), null, projectPath, 0, host, null, existing);

                ZipFile.ExtractToDirectory(projectPath, Path.Combine(dir, "read"));
                var connection = Assert.Single(ConnectionDataContractStorage.Load(Path.Combine(dir, "read")).Connections).Value;
                Assert.Equal(new[] { "EP1", "STIFF1", "Op3" }, connection.OpCommands.Values.Select(o => o.Name));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TheOpenModelsOriginGivesTheCodeAndEquilibriumCheck()
        {
            var link = new OpenModelLink();
            var noOrigin = Model();
            noOrigin.OriginSettings = null;
            var header = link.Import(noOrigin, null).Connections[1].Header;
            Assert.Equal(CodeType.EN, header.DesignCode);
            Assert.True(header.CheckEquilibrium);

            var american = link.Import(Model(CountryCode.ACI), null, designSubcode: AmericanSubcode.BRITISH).Connections[1].Header;
            Assert.Equal(CodeType.AISC, american.DesignCode);
            Assert.Equal(AmericanSubcode.BRITISH, american.DesignSubcode);
            Assert.Equal(AmericanSubcode.AISC_16, link.Import(Model(CountryCode.ACI), null).Connections[1].Header.DesignSubcode);

            // Connections are not checked to SIA: the failure is logged and nothing is imported.
            Assert.Null(link.Import(Model(CountryCode.SIA), null));
        }
    }
}
