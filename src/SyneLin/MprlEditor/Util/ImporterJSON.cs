/*
 * Converts a manufacturer catalog JSON file, read through a custom converter, into camel-case
 * indented JSON stored in a per-user vendors folder. It returns a FundamentBolt table description
 * whose ID is derived from the manufacturer, the catalog version and the anchors table type.
 */
using SyneLin.MprlModel;
using PrideZa.DataAccess;
using PrideZa.MprlModelManufacturers;
using PrideZa.MprlModelManufacturers.Factories;
using PrideZa.MprlModelManufacturers.Interfaces;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.IO;

namespace SyneLin.MprlEditor.Util
{
    public class ImporterJSON
    {
        public static DatabaseTableDescription ImportManufacturerFromFile(string tableDataFilePath = null)
        {
            // Prompt user to select file
            if (string.IsNullOrEmpty(tableDataFilePath))
            {
                var tableOpener = new OpenFileDialog
                {
                    Filter = @"JSON file|*.json",
                    CheckFileExists = true,
                    CheckPathExists = true,
                    Multiselect = false
                };

                // A null or false result is treated as a cancel and gives a null description.
                bool? result = tableOpener.ShowDialog();
                if (result != null)
                {
                    if (result != true)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }

                tableDataFilePath = tableOpener.FileName;
            }

            // Import from externals to model
            string importedText = File.ReadAllText(tableDataFilePath);
            // ImportFileConverter controls how the external JSON maps onto ImportFile.
            var importFile = DeserializeImportFile(importedText);

            // Save as mrpl db table json
            string textToSave = SerializeInMprlDatabaseFormat(importFile);
            // Files go to the local application data folder under SYNELIN_MPRL\Vendors, and
            // CreateDirectory does nothing if the folder already exists.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SYNELIN_MPRL", "Vendors");
            Directory.CreateDirectory(folder);
            // The file name is the manufacturer and the catalog version joined with no separator,
            // so a re-import of the same catalog overwrites the earlier file.
            string filePath = Path.GetFullPath(Path.Combine(folder, importFile.Manufacturer + importFile.CatalogVersion + ".json"));
            // If those values contain path parts such as ..\, the resolved file lands outside the
            // vendors folder, and the method returns null without writing.
            if (!string.Equals(Path.GetDirectoryName(filePath), Path.GetFullPath(folder), StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            File.WriteAllText(filePath, textToSave);
            DatabaseTableDescription description = new DatabaseTableDescription();
            description.ContainerType = TableContainerType.FundamentBolt;
            description.UserTable = false;
            // The ID is built from the same manufacturer and version strings as the file name, so
            // re-importing one catalog gives the same table ID.
            description.TableUniqueID = AnchorGradeCatalogMapper.GenerateGuidFromStrings(
                importFile.Manufacturer,
                importFile.CatalogVersion,
                TableType.Anchors.ToString());
            return description;
        }

        private static ImportFile DeserializeImportFile(string fileContent)
        {
            JsonSerializerSettings settings = new()
            {
                Converters =
                [
                    new ImportFileConverter(),
                ]
            };
            return JsonConvert.DeserializeObject<ImportFile>(fileContent, settings);
        }

        private static string SerializeInMprlDatabaseFormat(ImportFile data)
        {
            // Camel-case property names, indentation and omitted null values make up the layout
            // written to the vendors folder.
            DefaultContractResolver contractResolver = new DefaultContractResolver
            {
                NamingStrategy = new CamelCaseNamingStrategy()
            };
            JsonSerializerSettings settings = new()
            {
                ContractResolver = contractResolver,
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Ignore
            };
            return JsonConvert.SerializeObject(data, settings);
        }
    }
}
