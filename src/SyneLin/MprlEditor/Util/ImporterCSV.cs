/*
 * Imports MPRL table data from semicolon-separated CSV files into an IStorage, at one of three
 * levels: a container file that lists group files, a group file that lists table files, and a
 * table file whose records become elements. ImportContainer and ImportTableGroupFromFile can each
 * prompt for a file, then pass down through GetContainerFromFile to ImportTableGroupFromFile to
 * ImportTableFromFile. Each level checks a quoted version tag on its first line and stops on the
 * first child that fails. For each record, ImportTableFromFile picks a Create* helper by the
 * table's container type, then registers a header table and element header and stores the element
 * through AddElementToDB. Element creation and storing only happen for XAML-backed storages.
 */
using SyneLin.MprlClient.Editor.DataManagers;
using SyneLin.MprlModel;
using SyneLin.MprlModel.DataContract;
using SyneLin.MprlModel.Mat;
using SyneLin.MprlModel.Mat.Concrete;
using SyneLin.MprlModel.Mat.Timber;
using SyneLin.MprlModel.StorageManager;
using SyneLin.MprlModel.Tables.Access.Xml;
using PrideZa.DataAccess;
using Microsoft.Win32;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlEditor.Util
{
    /// <summary>
    /// Static helpers only; the class keeps no state between calls, so each import depends only on
    /// the storage and the file passed in.
    /// </summary>
    public class ImporterCSV
    {
        public static bool ImportContainer(IStorage storage)
        {
            OpenFileDialog tableOpener = new OpenFileDialog
            {
                Filter = @"Container CSV file|*.csv" // filter files by extension
            };
            tableOpener.CheckFileExists = true;
            tableOpener.CheckPathExists = true;
            tableOpener.Multiselect = false;

            // ShowDialog returns a nullable bool, and both null and false are treated as a cancel,
            // so only an explicit true goes on to parse the chosen file.
            bool? result = tableOpener.ShowDialog();

            // Process open file dialog box results
            if (result != null)
            {
                if (result != true)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // The return value is the result of the whole cascade: false if the container file, or
            // any group or table file under it, fails to import.
            return GetContainerFromFile(storage, tableOpener.FileName);
        }

        public static bool GetContainerFromFile(IStorage storage, string fileName)
        {
            // Container and group files always use a semicolon, unlike table files, whose field
            // delimiter comes from user settings.
            string delimiter = ";";

            if (!File.Exists(fileName))
            {
                return false;
            }

            // Group files named in the container are resolved relative to the container file's own
            // folder, not the working directory.
            string outDir = Path.GetDirectoryName(fileName);
            string[] input = File.ReadAllLines(fileName, System.Text.Encoding.UTF8);

            // finally check file contact MPRL file format
            if (ExtractStringValue(input[0]) != "MPRL container v2.0")
            {
                MessageBox.Show("GetContainerFromFile: Wrong container file format.");
                return false;
            }

            string[] headerInfo = input[1].Split(delimiter.ToCharArray()[0]);

            string tmodel = ExtractStringValue(headerInfo[1]);
            // Enum.Parse throws ArgumentException for a name that is not a TableContainerType
            // member, which aborts the import before any group is read.
            TableContainerType type = (TableContainerType)Enum.Parse(typeof(TableContainerType), tmodel);
            int nLinesCount = input.Count();

            for (int i = 6; i < nLinesCount; i++)
            {
                string fileUID = ExtractStringValue(input[i]);
                // A UID of "Steel" in C:\data\container.csv resolves to C:\data\Steel.csv. Groups
                // import in file order, so groups before a failing one stay imported.
                if (!ImportTableGroupFromFile(storage, Path.Combine(outDir, fileUID) + ".csv"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Imports every table listed in a group file and returns false on the first table that
        /// fails. With no file name it asks the user for one first.
        /// </summary>
        public static bool ImportTableGroupFromFile(IStorage storage, string fileName = null)
        {
            string delimiter = ";";
            string outFile;

            // A null or empty name means the method was called on its own rather than from
            // GetContainerFromFile, so the user picks the group file.
            if (string.IsNullOrEmpty(fileName))
            {
                OpenFileDialog tableOpener = new OpenFileDialog();
                tableOpener.Filter = @"Container CSV file|*.csv"; // Filter files by extension
                tableOpener.CheckFileExists = true;
                tableOpener.CheckPathExists = true;
                tableOpener.Multiselect = false;

                bool? result = tableOpener.ShowDialog();

                // Process open file dialog box results
                if (result != null)
                {
                    if (result != true)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }

                fileName = tableOpener.FileName;
            }

            if (!File.Exists(fileName))
            {
                return false;
            }

            // The group file's path without its extension becomes the prefix for its table files.
            // C:\data\Steel.csv gives C:\data\Steel, so UID "IPE" on a later line resolves to
            // C:\data\Steel.IPE.csv.
            outFile = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
            // Unlike the container and table readers, this call gives no encoding, so
            // File.ReadAllLines detects it from a byte order mark and otherwise reads UTF-8.
            string[] input = File.ReadAllLines(fileName);

            // finally check file content MPRL file format
            if (ExtractStringValue(input[0]) != "MPRL group v2.0")
            {
                MessageBox.Show("GetContainerFromFile: Wrong container file format.");
                return false;
            }

            string[] headerInfo = input[1].Split(delimiter.ToCharArray()[0]);

            string tmodel = ExtractStringValue(headerInfo[1]);
            int nLinesCount = input.Count();

            // As in container files, table UIDs start at line index 6.
            for (int i = 6; i < nLinesCount; i++)
            {
                string fileUID = ExtractStringValue(input[i]);
                // A null description from ImportTableFromFile means that table failed. Its error
                // was already shown to the user, so this only stops the loop.
                if (ImportTableFromFile(storage, outFile + "." + fileUID + ".csv", tmodel) == null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Parses one table file and adds one element per data record to the storage. It returns a
        /// description with the container type and the table ID, or null if the user cancels, the
        /// format is wrong, a record cannot be built, or any exception occurs.
        /// </summary>
        public static DatabaseTableDescription ImportTableFromFile(IStorage storage, string tableDataFileName = null, string tableGroupName = null)
        {
            DatabaseTableDescription description = new DatabaseTableDescription();

            // With no file name the user picks the table file; tableGroupName then stays null and
            // is derived from the header below.
            if (string.IsNullOrEmpty(tableDataFileName))
            {
                OpenFileDialog tableOpener = new OpenFileDialog();
                tableOpener.Filter = @"Container CSV file|*.csv"; // Filter files by extension
                tableOpener.CheckFileExists = true;
                tableOpener.CheckPathExists = true;
                tableOpener.Multiselect = false;
                bool? result = tableOpener.ShowDialog();

                // Process open file dialog box results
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

                tableDataFileName = tableOpener.FileName;
            }

            try
            {
                // Numbers in table files are parsed with the decimal and group separators from
                // user settings, not the machine culture, so the same file reads the same way on
                // every machine with the same settings.
                var customCulture = new NumberFormatInfo
                {
                    NumberDecimalSeparator = SyneLin.MprlClient.Properties.Settings.Default.DecimalSeparator,
                    NumberGroupSeparator = SyneLin.MprlClient.Properties.Settings.Default.NumberGroupSeparator
                };

                // Only the first character of the configured delimiter is used in every Split
                // below.
                string delimiter = SyneLin.MprlClient.Properties.Settings.Default.FieldsDelimiter;
                // Any missing header line, missing field or unparsable value in the lines below
                // throws, and the catch at the end turns it into a message box and a null result.
                string[] input = File.ReadAllLines(tableDataFileName, System.Text.Encoding.UTF8);

                // finally check file content MPRL file format
                if (ExtractStringValue(input[0]) != "MPRL table v3.0")
                {
                    MessageBox.Show("Old mprl table file format. " + tableDataFileName);
                    return null;
                }

                string tableHeaderName = ExtractStringValue(input[1].Split(delimiter.ToCharArray()[0])[2]);
                Guid tableGroupID = Guid.Parse(ExtractStringValue(input[2].Split(delimiter.ToCharArray()[0])[1]));
                string[] typeInfo = input[3].Split(delimiter.ToCharArray()[0]);
                TableContainerType tableType = (TableContainerType)Enum.Parse(typeof(TableContainerType), ExtractStringValue(typeInfo[1]));

                string[] materialInfo = input[4].Split(delimiter.ToCharArray()[0]);
                string[] materialTypeInfo = input[5].Split(delimiter.ToCharArray()[0]);
                string[] countryCodeTypeInfo = input[6].Split(delimiter.ToCharArray()[0]);
                string[] fastenerCodeTypeInfo = input[7].Split(delimiter.ToCharArray()[0]);

                string tableHeaderProps1 = ExtractStringValue(materialInfo[1]);
                string tableHeaderProps2 = ExtractStringValue(materialTypeInfo[1]);
                string tableHeaderProps3 = ExtractStringValue(countryCodeTypeInfo[1]);
                string tableHeaderProps4 = ExtractStringValue(fastenerCodeTypeInfo[1]);

                string[] tableprop_names = input[9].Split(delimiter.ToCharArray()[0]);
                string[] unitCoefficientLine = input[11].Split(delimiter.ToCharArray()[0]);
                double[] unitCoefficient = new double[unitCoefficientLine.Count()];
                // The loop starts at column 2, so coefficient index i lines up with record column
                // i. An empty cell means factor 1.0, so the column value is used unchanged.
                for (int i = 2; i < unitCoefficientLine.Count(); i++)
                {
                    if (unitCoefficientLine[i] != "")
                    {
                        // With a decimal separator of "," in settings, a cell reading 0,001 parses
                        // to 0.001 and applies to that column in every record.
                        unitCoefficient[i] = double.Parse(unitCoefficientLine[i], customCulture); // coefficient is const for complete table file
                    }
                    else
                    {
                        unitCoefficient[i] = 1.0;
                    }
                }

                // Data divider check
                if (ExtractStringValue(input[12].Split(delimiter.ToCharArray()[0])[0]) != "Data")
                {
                    MessageBox.Show("Wrong mprl table file format. " + tableDataFileName);
                    return null;
                }

                // Each line from index 13 on is one record. A file whose data divider is the last
                // line imports no elements and returns a description with an empty table ID.
                for (int i = 13; i < input.Count(); i++)
                {
                    string[] record = input[i].Split(delimiter.ToCharArray()[0]);
                    if (tableType == TableContainerType.CrossSection)
                    {
                        IMprlElement element = CreateMprlCrossSection(record, tableprop_names, unitCoefficient, storage, (CssType)Enum.Parse(typeof(CssType), tableHeaderProps2));
                        if (element == null)
                        {
                            MessageBox.Show("Wrong mprl table file format. Line " + i);
                            return null;
                        }

                        if (string.IsNullOrEmpty(tableGroupName))
                        {
                            tableGroupName = tableHeaderProps1;
                        }

                        // Called once per record with the same arguments. The returned ID links
                        // the header table, the element header and the element itself.
                        Guid databaseTableUniqueId = ImporterNx.CreateMprlElementHeaderTable(storage, tableType, tableGroupName, tableHeaderName, tableGroupID);
                        IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
                        header.ElementTableType = TableContainerType.CrossSection;
                        header.DatabaseTableUniqueId = databaseTableUniqueId;
                        // The element gets the same table ID as its header, so both point to the
                        // same database table before they are stored together.
                        element.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
                        header.UniqueElementId = element.UniqueElementId;
                        header.Name = element.Name;
                        AddElementToDB(storage, element, header);
                        // Overwritten on every record, so the description ends up with the ID
                        // returned for the last record.
                        description.TableUniqueID = databaseTableUniqueId;
                    }
                    else if (tableType ==  TableContainerType.Material)
                    {
                        IMprlElement element = CreateMprlMaterial(record, tableprop_names, unitCoefficient, storage, (MaterialType)Enum.Parse(typeof(MaterialType), tableHeaderProps2), (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), tableHeaderProps3));
                        if (element == null)
                        {
                            MessageBox.Show("Wrong mprl table file format. Line " + i);
                            return null;
                        }

                        // GSM-285 Database loader: Parameter adjustment to fit older 23.0 and 22.0 versions of Database
                        element = MprlDataContractFactory.CreateMprlElementData(element, true);

                        if (string.IsNullOrEmpty(tableGroupName))
                        {
                            tableGroupName = tableHeaderProps2;
                        }

                        Guid databaseTableUniqueId = ImporterNx.CreateMprlElementHeaderTable(storage, tableType, tableGroupName, tableHeaderName, tableGroupID);
                        IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
                        header.ElementTableType = TableContainerType.Material;
                        header.DatabaseTableUniqueId = databaseTableUniqueId;
                        element.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
                        header.UniqueElementId = element.UniqueElementId;
                        header.Name = element.Name;
                        AddElementToDB(storage, element, header);
                        description.TableUniqueID = databaseTableUniqueId;
                    }
                    else if (tableType == TableContainerType.SteelStrand)
                    {
                        IMprlElement element = CreateMprlSteelStrand(record, tableprop_names, unitCoefficient, storage, (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), tableHeaderProps3));
                        if (element == null)
                        {
                            MessageBox.Show("Wrong mprl table file format. Line " + i);
                            return null;
                        }

                        if (string.IsNullOrEmpty(tableGroupName))
                        {
                            tableGroupName = tableHeaderProps2;
                        }

                        Guid databaseTableUniqueId = ImporterNx.CreateMprlElementHeaderTable(storage, tableType, tableGroupName, tableHeaderName, tableGroupID);
                        IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
                        header.ElementTableType = TableContainerType.SteelStrand;
                        header.DatabaseTableUniqueId = databaseTableUniqueId;
                        element.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
                        header.UniqueElementId = element.UniqueElementId;
                        header.Name = element.Name;
                        AddElementToDB(storage, element, header);
                        description.TableUniqueID = databaseTableUniqueId;
                    }
                    else if (tableType == TableContainerType.Fastener)
                    {
                        IMprlElement element = CreateMprlFastener(record, tableprop_names, unitCoefficient, storage, (FastenerType)Enum.Parse(typeof(FastenerType), tableHeaderProps3), (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), tableHeaderProps4));
                        if (element == null)
                        {
                            MessageBox.Show("Wrong mprl table file format. Line " + i);
                            return null;
                        }

                        if (string.IsNullOrEmpty(tableGroupName))
                        {
                            tableGroupName = tableHeaderProps2;
                        }

                        Guid databaseTableUniqueId = ImporterNx.CreateMprlElementHeaderTable(storage, tableType, tableGroupName, tableHeaderName, tableGroupID);
                        IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
                        header.ElementTableType = TableContainerType.Fastener;
                        header.DatabaseTableUniqueId = databaseTableUniqueId;
                        element.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
                        header.UniqueElementId = element.UniqueElementId;
                        header.Name = element.Name;
                        AddElementToDB(storage, element, header);
                        description.TableUniqueID = databaseTableUniqueId;
                    }
                    else if (tableType == TableContainerType.PlateThickness)
                    {
                        IMprlElement element = CreateMprlPlateThickness(record, tableprop_names, unitCoefficient, storage, (CI.Units.EUnitSystem)Enum.Parse(typeof(CI.Units.EUnitSystem), tableHeaderProps2));
                        if (element == null)
                        {
                            MessageBox.Show("Wrong mprl table file format. Line " + i);
                            return null;
                        }

                        if (string.IsNullOrEmpty(tableGroupName))
                        {
                            tableGroupName = tableHeaderProps2;
                        }

                        Guid databaseTableUniqueId = ImporterNx.CreateMprlElementHeaderTable(storage, tableType, tableGroupName, tableHeaderName, tableGroupID);
                        IMprlElementHeader header = ImporterNx.CreateElementHeader(storage);
                        header.ElementTableType = TableContainerType.PlateThickness;
                        header.DatabaseTableUniqueId = databaseTableUniqueId;
                        element.DatabaseTableUniqueId = header.DatabaseTableUniqueId;
                        header.UniqueElementId = element.UniqueElementId;
                        header.Name = element.Name;
                        AddElementToDB(storage, element, header);
                        description.TableUniqueID = databaseTableUniqueId;
                    }

                }

                // Set only after every record has been stored, so the container type is reported
                // only when the whole table imported.
                description.ContainerType = tableType;
            }
            catch (Exception ex)
            {
                // Catches everything in the parse, including format, index and enum errors.
                // Elements stored for earlier records are not removed here.
                MessageBox.Show(ex.Message);
                return null;
            }

            return description;
        }

        /// <summary>
        /// Returns null for storages that are not XAML or user XAML, and the caller reports that as
        /// a wrong-format line.
        /// </summary>
        private static IMprlElement CreateMprlSteelStrand(string[] record, string[] tblHeader, double[] unitCoeff, IStorage storage, CI.CountryCode countryCode)
        {
            IMprlElement element = null;

            if (storage.IsStorageXamlOrUserXaml())
            {
                element = CSVParser.ParseSteelStrand(storage, record, unitCoeff, tblHeader, countryCode);
            }
            else
            {
                return null;
            }

            return element;
        }

        /// <summary>
        /// Picks a parser by material type. It returns null for non-XAML storages and for any
        /// material type not listed in the switch.
        /// </summary>
        private static IMprlElement CreateMprlMaterial(string[] record, string[] tblHeader, double[] unitCoeff, IStorage storage, MaterialType materialType, CI.CountryCode countryCode)
        {
            IMprlElement element = null;

            if (!storage.IsStorageXamlOrUserXaml())
            {
                return null;
            }

            switch (materialType)
            {
                case MaterialType.Concrete:
                    element = CSVParser.ParseConcrete(storage, record, unitCoeff, tblHeader, countryCode);
                    break;
                case MaterialType.Steel:
                    element = CSVParser.ParseSteel(storage, record, unitCoeff, tblHeader, countryCode);
                    break;
                case MaterialType.Reinforcement:
                    element = CSVParser.ParseReinforcement(storage, record, unitCoeff, tblHeader, countryCode);
                    break;
                case MaterialType.Bolt:
                    element = CSVParser.ParseBoltGrade(storage, record, unitCoeff, tblHeader, countryCode);
                    break;
                case MaterialType.Weld:
                    // The weld factory can return null, and then the ?. gives a null element,
                    // which the caller reports as a bad line.
                    element = SyneLin.MprlClient.Editor.DataManagers.MprlWeldingMaterialCsvDataManagerFactory.CreateObj(storage, countryCode)?.TryParseCsvData(record, unitCoeff, tblHeader, countryCode);
                    break;
                case MaterialType.Timber:
                    element = CSVParser.ParseTimber(storage, record, unitCoeff, tblHeader, countryCode);
                    break;

                case MaterialType.ShearStud:
                    element = CSVParser.ParseHeadedStudGrade(storage, record, unitCoeff, tblHeader, countryCode);
                    break;
                default:
                    return null;
            }

            return element;
        }

        /// <summary>
        /// The fastener type is passed on to the parser, so one method covers every fastener kind.
        /// </summary>
        private static IMprlElement CreateMprlFastener(string[] record, string[] tblHeader, double[] unitCoeff, IStorage storage, FastenerType fastenerType, CI.CountryCode countryCode)
        {
            IMprlElement element = null;

            if (storage.IsStorageXamlOrUserXaml())
            {
                element = CSVParser.ParseFastener(storage, record, unitCoeff, tblHeader, fastenerType, countryCode);
            }
            else
            {
                return null;
            }

            return element;
        }

        /// <summary>
        /// The unit system from the table header goes to the parser together with the per-column
        /// coefficients.
        /// </summary>
        private static IMprlElement CreateMprlPlateThickness(string[] record, string[] tblHeader, double[] unitCoeff, IStorage storage, CI.Units.EUnitSystem unitSystem)
        {
            IMprlElement element = null;

            if (storage.IsStorageXamlOrUserXaml())
            {
                element = CSVParser.ParsePlateThickness(storage, record, unitCoeff, tblHeader, unitSystem);
            }
            else
            {
                return null;
            }

            return element;
        }

        /// <summary>
        /// Writes the element and its header into the XAML storage data. For any other storage it
        /// does nothing and gives no signal.
        /// </summary>
        public static void AddElementToDB(IStorage storage, IMprlElement element,IMprlElementHeader header)
        {
            if (storage.IsStorageXamlOrUserXaml())
            {
                // The cast relies on IsStorageXamlOrUserXaml above, which in this code guards
                // every call that expects a XamlStorage.
                QueryTools.AddMprlElement((storage as XamlStorage).StorageData, element, header);
            }
        }

        /// <summary>
        /// Maps each CssType to its parser. Unlisted types and non-XAML storages give null, which
        /// the caller reports as a bad line.
        /// </summary>
        private static IMprlElement CreateMprlCrossSection(string[] record, string[] tblHeader, double[] unitCoeff, IStorage storage, CssType cssType)
        {
            IMprlElement element = null;

            if (storage.IsStorageXamlOrUserXaml())
            {
                switch (cssType)
                {
                    case CssType.Angle:
                        element = CSVParser.ParseCssAngle(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.CHS:
                        element = CSVParser.ParseCssCHS(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.Channel:
                        element = CSVParser.ParseCssChannel(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.I:
                        element = CSVParser.ParseCssI(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.RHS:
                        element = CSVParser.ParseCssRHS(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.Bar:
                        element = CSVParser.ParseCssCircularBar(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.SHS:
                        element = CSVParser.ParseCssSHS(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.FlatPlate:
                        element = CSVParser.ParseWideFlatPlate(storage, record, unitCoeff, tblHeader);
                        break;
                    case CssType.T:
                        element = CSVParser.ParseCssT(storage, record, unitCoeff, tblHeader);
                        break;
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }

            return element;
        }

        /// <summary>
        /// Returns the text between the first and the last double quote. For "MPRL table v3.0", the
        /// quotes sit at 0 and 16, so Substring(1, 15) gives MPRL table v3.0.
        /// </summary>
        private static string ExtractStringValue(string p)
        {
            int first = p.IndexOf('\"');
            int last = p.LastIndexOf('\"');
            // Fewer than two quotes gives null, which fails each equality check on a version tag
            // or the data divider instead of throwing.
            if (first == -1 || last == -1 || (first == last))
            {
                return null;
            }
            // Text between inner quotes is kept, so "a";"b" gives a";"b. Callers therefore pass
            // single fields, or lines expected to hold a single quoted value.
            return p.Substring(first + 1, last - first - 1);
        }
    }
}
