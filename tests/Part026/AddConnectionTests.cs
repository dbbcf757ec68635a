using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.ConnectionPlugIn.Service.Tools;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Mat.BoltGrade;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using Unity;
using Xunit;
using BoltAssembly = SyneLin.MprlModel.Fasteners.BoltAssembly;
using MaterialType = SyneLin.WsLibCssService.MaterialType;

namespace ZalveVan.Tests.Part026
{
    /// <summary>
    /// A template's connection added to a connection, and the bolt assemblies and materials the
    /// connection model's helper chooses from the library.
    /// </summary>
    [Collection(nameof(MprlSimpleService))]
    public class AddConnectionTests : IDisposable
    {
        private readonly IStorage previous = MprlSimpleService.MprlStorage;

        public void Dispose() => MprlSimpleService.MprlStorage = previous;

        private static LibItemData Data(params (int Id, object Value)[] values)
        {
            var data = new LibItemData { Data = new Dictionary<int, DataRec>() };
            foreach (var (id, value) in values)
            {
                var wrapper = typeof(DataWrapper<>).MakeGenericType(value.GetType()).GetConstructor(new[] { typeof(int), value.GetType() }).Invoke(new[] { id, value });
                data.Data[id] = (DataRec)wrapper.GetType().GetProperty("Data").GetValue(wrapper);
            }

            return data;
        }

        private static MaterialData Material(int id, string name, MaterialType type) => new MaterialData { Id = id, IdMprl = new MaterialMprlData { Id = id, Name = name, Type = type, CountryCode = CodeType.EN } };

        /// <summary>A library with bolt assembly tables for the given countries, each holding M12 10.9 (its diameter marks the table).</summary>
        private static Dictionary<CI.CountryCode, Guid> Library(params CI.CountryCode[] countries)
        {
            var storage = new XamlStorage(StorageType.XmlFile, null);
            MprlDBRoot root = storage.StorageData;
            Guid grades = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Material, "Bolt grades", "Grades", Guid.Empty);
            IMprlElementHeader grade = Add(root, grades, TableContainerType.Material, new MaterialBoltGrade { Name = "10.9", Fyb = 900e6, Fub = 1000e6 });
            var tables = new Dictionary<CI.CountryCode, Guid>();
            for (int i = 0; i < countries.Length; i++)
            {
                Guid table = MprlDBFactory.CreateElementHeaderTable(root, TableContainerType.Fastener, "Bolt assemblies", countries[i].ToString(), Guid.Empty);
                root.TableTypeContainerList.SelectMany(c => c.Groups).SelectMany(g => g.Tables).OfType<MprlFastenerElementHeaderTable>().First(t => t.UniqueTableID == table).CountryCode = countries[i];
                Add(root, table, TableContainerType.Fastener, new BoltAssembly { Name = "M12 10.9", Diameter = 0.012 + i * 0.001, BoltGradeTableID = grades, BoltGradeID = grade.UniqueElementId, CountryCode = countries[i] });
                tables[countries[i]] = table;
            }

            MprlSimpleService.MprlStorage = storage;
            return tables;
        }

        private static IMprlElementHeader Add(MprlDBRoot root, Guid table, TableContainerType type, IMprlElement element)
        {
            element.UniqueElementId = Guid.NewGuid();
            element.DatabaseTableUniqueId = table;
            var header = new MprlElementHeader { Name = element.Name, UniqueElementId = element.UniqueElementId, DatabaseTableUniqueId = table, ElementTableType = type };
            QueryTools.AddMprlElement(root, element, header);
            return header;
        }

        private static (ConDataContract Template, WizardSettings Setting) Template(ConnectionHeaderData.AnalysisCheckType analysis)
        {
            var template = new ConDataContract();
            template.Material[3] = Material(3, "S235", MaterialType.eSTEEL);
            template.CrossSection[5] = new CrossSectionData { Id = 5, Name = "IPE200", Data = new WsLibData { LibData = Data((1, template.Material[3].IdMprl)) } };
            template.BoltAssembly[7] = new BoltAssemblyData { Id = 7, MprlId = new FastenerMprlData { Name = "M16 8.8" }, LibData = Data((4, new MaterialMprlData())) };
            var connection = new ConnData();
            connection.Header.AnalysisCheck = analysis;
            connection.Beams[1] = new BeamData { Id = 1, Name = "M1", Data = Data((1, new CssOpCmdProp { CssId = 5 })) };
            connection.Beams[2] = new BeamData { Id = 2, Name = "M2", Deactive = true };
            connection.OpCommands[10] = new OpCommandData { Id = 10, Data = Data((1, new SelectOpCmdProp { ActualId = 1 }), (2, new MatOpCmdProp { MatId = 3 }), (3, new BoltAssemblyOpCmdProp { Id = 7 })) };
            connection.OpCommands[11] = new OpCommandData { Id = 11, Data = Data((1, new SelectOpCmdProp { ActualId = 2 })) };
            connection.OpCommands[12] = new OpCommandData { Id = 12, IsActive = false, Data = Data() };
            connection.Loads[1] = new LoadEffectData { IsActive = false };
            template.Connections[4] = connection;
            var setting = new WizardSettings
            {
                ConnectionName = "Knee",
                DesignCode = CodeType.EN,
                DefaultSteel = new MaterialData { IdMprl = new MaterialMprlData { Name = "S355", Type = MaterialType.eSTEEL, CountryCode = CodeType.EN } },
                DefaultWeldingMaterial = new MaterialData { IdMprl = new MaterialMprlData { Name = "E42", Type = MaterialType.eWELD, CountryCode = CodeType.EN } },
            };
            return (template, setting);
        }

        [Fact]
        public void ATemplatesConnectionIsAddedWithTheUsersMaterialsAndBoltAssembly_AndItsDeactivatedMemberLeftOut()
        {
            Dictionary<CI.CountryCode, Guid> tables = Library(CI.CountryCode.ECEN);
            var (template, setting) = Template(ConnectionHeaderData.AnalysisCheckType.eStress);
            var target = new ConnectionDataContract();

            List<WsDataRecord> records = AddConnection.Execute(target, new AddConnectionArg { Project = template, ProjectItemID = 4, Setting = setting }, new UnityContainer());

            Assert.Equal("Knee", target.HeaderData.Name);
            Assert.Equal(WsDataRecordAction.Modified, records.First(r => r.Type == TypeIdent.cnHeader.ToString()).Action);
            // The user's steel replaces the template's everywhere; the default assembly's grade comes in beside it.
            Assert.Equal(new[] { "S355", "10.9" }, target.Materials.OrderBy(m => m.Key).Select(m => m.Value.IdMprl.Name));
            Assert.Equal(1, target.CrossSections[1].LibData.ReadObject<MaterialMprlData>(1).Id);
            Assert.Equal(1, target.Beams[1].Data.ReadObject<CssOpCmdProp>(1).CssId);
            Assert.Equal(new[] { 1 }, target.Beams.Keys);
            // The command on the deactivated member and the inactive one are left out.
            Assert.Equal(new[] { 10 }, target.OpCommands.Keys);
            LibItemData operation = target.OpCommands[10].Data;
            Assert.Equal(1, operation.ReadObject<MatOpCmdProp>(2).MatId);
            BoltAssemblyData bolts = target.BoltAssembly[operation.ReadObject<BoltAssemblyOpCmdProp>(3).Id];
            Assert.Equal(new FastenerMprlData { TableId = tables[CI.CountryCode.ECEN], Name = "M12 10.9", Type = FastenerType.BoltAssembly, CountryCode = CodeType.EN }, bolts.MprlId);
            Assert.Equal(2, bolts.LibData.ReadObject<MaterialMprlData>(4).Id);
            Assert.True(target.Loads[1].IsActive);
        }

        [Fact]
        public void MembersSharingATemplatesSectionShareOneTargetSection_AndTheTemplateKeepsItsMaterial()
        {
            Library(CI.CountryCode.ECEN);
            var (template, setting) = Template(ConnectionHeaderData.AnalysisCheckType.eStress);
            BeamData second = template.Connections[4].Beams[2];
            second.Deactive = false;
            second.Data = Data((1, new CssOpCmdProp { CssId = 5 }));
            var target = new ConnectionDataContract();

            AddConnection.Execute(target, new AddConnectionArg { Project = template, ProjectItemID = 4, Setting = setting }, new UnityContainer());

            Assert.Equal(new[] { 1, 1 }, target.Beams.Values.Select(b => b.Data.ReadObject<CssOpCmdProp>(1).CssId));
            Assert.Equal(1, Assert.Single(target.CrossSections.Values).LibData.ReadObject<MaterialMprlData>(1).Id);
            Assert.Equal(3, template.CrossSection[5].LibData.ReadObject<MaterialMprlData>(1).Id);
        }

        [Fact]
        public void AMaxCapacityConnectionKeepsTheTemplatesSteelAndBoltAssembly()
        {
            Library(CI.CountryCode.ECEN);
            var (template, setting) = Template(ConnectionHeaderData.AnalysisCheckType.eMaxCapacity);
            var target = new ConnectionDataContract();

            AddConnection.Execute(target, new AddConnectionArg { Project = template, ProjectItemID = 4, Setting = setting }, new UnityContainer());

            // The user's steel is still added first; the template's S235 stands beside it.
            Assert.Equal(new[] { "S355", "S235", string.Empty }, target.Materials.OrderBy(m => m.Key).Select(m => m.Value.IdMprl.Name ?? string.Empty));
            Assert.Equal("M16 8.8", Assert.Single(target.BoltAssembly.Values).MprlId.Name);
            Assert.Equal(2, target.OpCommands[10].Data.ReadObject<MatOpCmdProp>(2).MatId);
        }

        [Fact]
        public void TheDefaultBoltAssemblyIsTheCodesNameFromTheFirstTableOfItsCountry_WithItsGradeForTheCode()
        {
            Dictionary<CI.CountryCode, Guid> tables = Library(CI.CountryCode.ACI, CI.CountryCode.ECEN);

            Assert.Equal("12 A325M", ConnectionModelHelperLite.GetDefaultBAName(CodeType.eSteel_AISC_USA));
            Assert.Equal("M12 10.9", ConnectionModelHelperLite.GetDefaultBAName(CodeType.eSteel_EC_EN));
            Assert.Equal(tables[CI.CountryCode.ACI], ConnectionModelHelperLite.GetFastenerDataByName(CodeType.eSteel_AISC_USA, "M12 10.9").TableId);
            Assert.Equal(tables[CI.CountryCode.ECEN], ConnectionModelHelperLite.GetFastenerDataByName(CodeType.eSteel_EC_EN, "M12 10.9").TableId);
            Assert.Null(ConnectionModelHelperLite.GetFastenerDataByName(CodeType.eSteel_EC_EN, "M16 8.8"));

            var (bolts, grade) = ConnectionModelHelperLite.CreateBoltAssemblyFromFastenerData(new UnityContainer(), new FastenerMprlData { TableId = tables[CI.CountryCode.ECEN], Name = "M12 10.9" }, CodeType.eSteel_EC_EN, null);
            Assert.Equal(0.013, bolts.LibData.ReadDouble(SyneLin.WsLib.PlugIn.FastenerLibFactory.DiameterId), 9);
            Assert.Equal(new { Name = "10.9", Type = MaterialType.BoltGrade, CountryCode = CodeType.EN }, new { grade.IdMprl.Name, grade.IdMprl.Type, grade.IdMprl.CountryCode });
            Assert.Equal("10.9", bolts.LibData.ReadObject<MaterialMprlData>(4).Name);

            // The grade is made by the code's own material factory, with the library's strengths.
            var american = (CI.StructModel.Libraries.Material.MatSteel)MprlSimpleService.GetMprlElement(tables[CI.CountryCode.ACI], MprlSimpleService.GetMprlElements(tables[CI.CountryCode.ACI])[0].UniqueElementId).ConvertBoltAssembly(CodeType.eSteel_AISC_USA).Material;
            Assert.Equal((900e6, 1000e6, 29000 * 6.894757e6), (american.fy, american.fu, american.E));
            Assert.Null(ConnectionModelHelperLite.GetMaterialFactory(CodeType.EN2023));
        }
    }
}
