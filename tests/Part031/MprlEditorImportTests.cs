using System;
using System.IO;
using System.Linq;
using PrideZa.DataAccess;
using SyneLin.MprlEditor.Commands;
using SyneLin.MprlEditor.Util;
using SyneLin.MprlModel;
using SyneLin.MprlModel.CrossSections;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables.Access.Xml;
using SyneLin.MprlModel.Tables.Xml;
using Xunit;

namespace ZalveVan.Tests.Part031
{
    // ImporterCSV.ImportTableFromFile names WPF's message box and file dialog, so it cannot run here:
    // these tests take its rows through the steps it takes them (parse a row, the group's table,
    // AddElementToDB) and then the editor's Save command.
    public class MprlEditorImportTests : IDisposable
    {
        private readonly string dir = Directory.CreateTempSubdirectory("mprlcsv").FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static void ImportRow(XamlStorage storage, string[] record, string[] names, double[] coefficients, Guid groupId)
        {
            IMprlElement element = CSVParser.ParseCssI(storage, record, coefficients, names);
            Guid table = ImporterNx.CreateMprlElementHeaderTable(storage, TableContainerType.CrossSection, "European", "HEA", groupId);
            IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
            header.ElementTableType = TableContainerType.CrossSection;
            header.DatabaseTableUniqueId = table;
            element.DatabaseTableUniqueId = table;
            header.UniqueElementId = element.UniqueElementId;
            header.Name = element.Name;
            ImporterCSV.AddElementToDB(storage, element, header);
        }

        [Fact]
        public void RowsOfATableFileAreImportedIntoOneTableAndSavedByTheEditor()
        {
            string path = Path.Combine(dir, "library.xml");
            var storage = new XamlStorage(StorageType.XmlFile, path);
            Guid groupId = Guid.NewGuid();
            string[] names = { "Name", "Id", "B", "D", "tf", "tw", "A" };
            double[] coefficients = { 0, 0, 0.001, 0.001, 0.001, 0.001, 0.0001 };
            ImportRow(storage, new[] { "\"HEA 200\"", "\"\"", "200", "190", "10", "6.5", "53.8" }, names, coefficients, groupId);
            ImportRow(storage, new[] { "\"HEA 220\"", "\"\"", "220", "210", "11", "7", "64.3" }, names, coefficients, groupId);

            new SaveCommand(storage).Execute(null);

            var read = new XamlStorage(StorageType.XmlFile, path);
            Assert.True(read.Load());
            DatabaseTableDescription table = read.GetDatabaseTree(new MprlFilter()).Single();
            Assert.Equal("HEA", table.TableName);
            Assert.Equal(groupId, read.StorageData.TableTypeContainerList.Single().Groups.Single().GroupID);
            var profiles = read.GetTable(table.TableUniqueID).Select(h => Assert.IsType<CssIProfile>(read.GetElement(h))).ToList();
            Assert.Equal(new[] { "HEA 200", "HEA 220" }, profiles.Select(p => p.Name));
            Assert.Equal(0.19, profiles[0].D, 9);
            Assert.Equal(0.0065, profiles[0].tw, 9);
            Assert.Equal(6.43e-3, profiles[1].Characteristics.A, 9);
        }

        [Fact]
        public void ARowWithAColumnTheElementLacksOrAValueThatDoesNotParseIsRefused()
        {
            var storage = new XamlStorage(StorageType.XmlFile, null);
            double[] coefficients = { 0, 0, 1 };
            Assert.Null(CSVParser.ParseCssI(storage, new[] { "\"HEA 200\"", "\"\"", "200" }, coefficients, new[] { "Name", "Id", "NoSuchValue" }));
            Assert.Null(CSVParser.ParseCssI(storage, new[] { "\"HEA 200\"", "\"\"", "abc" }, coefficients, new[] { "Name", "Id", "B" }));
        }
    }
}
