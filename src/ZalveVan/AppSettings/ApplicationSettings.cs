/*
 * Loads application settings from the generated Settings.Default store and the shared
 * Pelvilor.Common settings into private fields when constructed, then serves them through
 * IApplicationSettings properties. Their setters update the field and save only when
 * UpdateProperty reports a real change. The selected CountryCode drives several other members: it
 * picks the default combination formulas, which of the five per-country user-combination flags the
 * roof, floor and wall properties read and write, and which altitude GetAltitude and SetAltitude
 * use. Test spreadsheet paths come from an optional XML file in the local app data folder, read
 * only when the talvedex command-line argument is present. The static ReadAppConfig reads one flag
 * from another XML file in that folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Pelvilor.Common;
using ZalveVan.Properties;
using CountryCode = Pelvilor.DataModel.CountryCode;
using DataModel = Pelvilor.DataModel;

namespace ZalveVan.AppSettings
{
    /// <summary>
    /// Caches most settings in fields at construction and writes each change straight back to
    /// Settings.Default, saving at once. UICulture is kept in the shared settings of
    /// Pelvilor.Common instead.
    /// </summary>
    class ApplicationSettings : IApplicationSettings
    {
        /// <summary>
        /// Paths of test spreadsheets, assigned only by ReadTestFilesSettings.
        /// </summary>
        private string _cantileverExcelTestFile;
        private string _universalModulExcelTestFile;
        private CountryCode _countryCode;
        private string _mezzanineExcelTestFile;
        private string _variableSpanExcelTestFile;
        private UICultures _reportCulture;
        private string _sameSpanExcelTestFile;
        private string _sideRailsExcelTestFile;
        private string _facadeUMExcelTestFile;
        private string _columnUMExcelTestFile;
        private UICultures _uiCulture;
        private string _userProjectsDir;
        /// <summary>
        /// One formula per surface. The constructor reads them from Settings, then
        /// SetDefaultCombinationsFormula may replace them, so these fields and what Settings holds
        /// can differ.
        /// </summary>
        private DataModel.CombinationsFormula _combinationsFormulaRoof;
        private DataModel.CombinationsFormula _combinationsFormulaFloor;
        private DataModel.CombinationsFormula _combinationsFormulaWall;
        /// <summary>
        /// One flag per surface and country. UserCombinationsRoof, UserCombinationsFloor and
        /// UserCombinationsWall pick among them by the current CountryCode.
        /// </summary>
        private bool _userCombinationsRoofCz;
        private bool _userCombinationsFloorCz;
        private bool _userCombinationsWallCz;
        private bool _userCombinationsRoofSk;
        private bool _userCombinationsFloorSk;
        private bool _userCombinationsWallSk;
        private bool _userCombinationsRoofPl;
        private bool _userCombinationsFloorPl;
        private bool _userCombinationsWallPl;
        private bool _userCombinationsRoofBr;
        private bool _userCombinationsFloorBr;
        private bool _userCombinationsWallBr;
        private bool _userCombinationsRoofCEN;
        private bool _userCombinationsFloorCEN;
        private bool _userCombinationsWallCEN;
        /// <summary>
        /// Stored altitudes for Cz, Pl, CEN and Sk. Br and other codes have no field, and
        /// GetAltitude returns a fixed 400 for them.
        /// </summary>
        private double _AltitudeCZ;
        private double _AltitudePl;
        private double _AltitudeCEN;
        private double _AltitudeSK;
        private bool _OneRoofBuilding_SK;
        private bool _Psi1AndPsi2_SK;

        /// <summary>
        /// Created by the field initializer before the constructor body runs. It edits the same
        /// Settings.Default store, so any Settings.Default.Save made by a setter here also persists
        /// its pending changes.
        /// </summary>
        public IUserInfo UserInfo { get; } = new UserInfo();

        public ApplicationSettings()
        {
            // Read once. It decides both whether a stored TalveDex country survives and whether
            // test file paths are loaded.
            var talveDexFlagUsed = CommandLineArgs.Contains("talvedex");
            // Enum.TryParse leaves the field at the enum's zero value when the stored text is null
            // or not a member name, so construction does not throw on a bad stored value.
            Enum.TryParse(Settings.Default.ReportCulture, out _reportCulture);
            // UI culture comes from the Pelvilor.Common shared settings, not Settings.Default,
            // matching where the UICulture setter saves it.
            Enum.TryParse(Pelvilor.Common.Properties.SharedSettings.Default.UICulture, out _uiCulture);
            Enum.TryParse(Settings.Default.CountryCode, out _countryCode);
            // A stored TalveDex is kept only when the application was started with the talvedex
            // argument. Otherwise the property setter switches to Br and saves Br to Settings, so
            // later starts no longer see TalveDex.
            if (_countryCode == CountryCode.TalveDex && !talveDexFlagUsed)
            {
                CountryCode = CountryCode.Br; // default value; UK version
            }
            _userProjectsDir = Settings.Default.UserProjectsDir;

            // set current brMaterial, so new profiles are defined accordingly
            Pelvilor.DataModel.Profiles.Profiles.BrMaterial = BrMaterial;

            // Read first, so that a country with no default in SetDefaultCombinationsFormula keeps
            // what was stored.
            Enum.TryParse(Settings.Default.CombinationsFormulaRoof, out _combinationsFormulaRoof);
            Enum.TryParse(Settings.Default.CombinationsFormulaFloor, out _combinationsFormulaFloor);
            Enum.TryParse(Settings.Default.CombinationsFormulaWall, out _combinationsFormulaWall);

            // For example, with CountryCode Cz all three fields become e610ab here whatever
            // Settings held, while with Br the stored values just read remain.
            SetDefaultCombinationsFormula(_countryCode);

            // Every country's flags are loaded, not just the current one, because changing
            // CountryCode later switches which field the user-combination properties use without
            // rereading Settings.
            _userCombinationsRoofCz = Settings.Default.UserCombinationsRoofCz;
            _userCombinationsFloorCz = Settings.Default.UserCombinationsFloorCz;
            _userCombinationsWallCz = Settings.Default.UserCombinationsWallCz;
            _userCombinationsRoofSk = Settings.Default.UserCombinationsRoofSk;
            _userCombinationsFloorSk = Settings.Default.UserCombinationsFloorSk;
            _userCombinationsWallSk = Settings.Default.UserCombinationsWallSk;
            _userCombinationsRoofPl = Settings.Default.UserCombinationsRoofPl;
            _userCombinationsFloorPl = Settings.Default.UserCombinationsFloorPl;
            _userCombinationsWallPl = Settings.Default.UserCombinationsWallPl;
            _userCombinationsRoofBr = Settings.Default.UserCombinationsRoofBr;
            _userCombinationsFloorBr = Settings.Default.UserCombinationsFloorBr;
            _userCombinationsWallBr = Settings.Default.UserCombinationsWallBr;
            _userCombinationsRoofCEN = Settings.Default.UserCombinationsRoofCEN;
            _userCombinationsFloorCEN = Settings.Default.UserCombinationsFloorCEN;
            _userCombinationsWallCEN = Settings.Default.UserCombinationsWallCEN;
            // Sk-specific options load the same way whatever the current country is.
            _OneRoofBuilding_SK = Settings.Default.OneRoofBuilding_SK;
            _Psi1AndPsi2_SK = Settings.Default.Psi1AndPsi2_SK;

            _AltitudeCZ = Settings.Default.AltitudeCZ;
            _AltitudeSK = Settings.Default.AltitudeSK;
            _AltitudeCEN = Settings.Default.AltitudeCEN;
            _AltitudePl = Settings.Default.AltitudePl;

            // Test paths load last. An error there is shown in a message box and does not stop
            // construction.
            if (talveDexFlagUsed)
            {
                ReadTestFilesSettings();
            }
        }

        /// <summary>
        /// Sets all three formula fields to e610ab for Cz and Pl and to EC0 for Sk and CEN. Any
        /// other code, such as Br, leaves them as they were. Only the fields change; nothing is
        /// written to Settings.
        /// </summary>
        public void SetDefaultCombinationsFormula(CountryCode countryCode)
        {
            switch (countryCode)
            {
                case CountryCode.Cz:
                case CountryCode.Pl:
                    _combinationsFormulaRoof = DataModel.CombinationsFormula.e610ab;
                    _combinationsFormulaFloor = DataModel.CombinationsFormula.e610ab;
                    _combinationsFormulaWall = DataModel.CombinationsFormula.e610ab;
                    break;
                case CountryCode.Sk:
                case CountryCode.CEN:
                    _combinationsFormulaRoof = DataModel.CombinationsFormula.EC0;
                    _combinationsFormulaFloor = DataModel.CombinationsFormula.EC0;
                    _combinationsFormulaWall = DataModel.CombinationsFormula.EC0;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Test file getters return null unless the talvedex argument was given and the testing
        /// config names the file, since nothing else sets their fields.
        /// </summary>
        public string CantileverExcelTestFile => _cantileverExcelTestFile;

        public CountryCode CountryCode
        {
            get { return _countryCode; }
            set 
            {
                // UpdateProperty returns false when the code is unchanged, so assigning the same
                // country neither resets the formulas nor saves.
                if (UpdateProperty(ref _countryCode, value))
                {
                    // Formula defaults are applied to the fields before the new code is saved. The
                    // formula values themselves are not written to Settings here, so a restart
                    // reads whatever Settings still holds and then applies the same defaults
                    // again.
                    SetDefaultCombinationsFormula(_countryCode);
                    Settings.Default.CountryCode = value.ToString();
                    Settings.Default.Save();
                }
            }
        }

        public string MezzanineExcelTestFile => _mezzanineExcelTestFile;

        public string VariableSpanExcelTestFile => _variableSpanExcelTestFile;

        /// <summary>
        /// PrintEmail and BrMaterial are read from Settings on every access instead of being
        /// cached.
        /// </summary>
        public bool PrintEmail => Settings.Default.PrintEmail;

        public string ProjectDir 
        { 
            get { return _userProjectsDir; }
            set
            {
                if (UpdateProperty(ref _userProjectsDir, value))
                {
                    Settings.Default.UserProjectsDir = value;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Report culture is kept apart from UICulture and stored in Settings.Default.
        /// </summary>
        public UICultures ReportCulture
        {
            get { return _reportCulture; }
            set
            {
                if (UpdateProperty(ref _reportCulture, value))
                {
                    Settings.Default.ReportCulture = value.ToString();
                    Settings.Default.Save();
                }
            }
        }


        public string SameSpanExcelTestFile => _sameSpanExcelTestFile;
        public string SideRailsExcelTestFile => _sideRailsExcelTestFile;
        public string FacadeUMExcelTestFile => _facadeUMExcelTestFile;
        public string ColumnUMExcelTestFile => _columnUMExcelTestFile;
        public string UniversalModulExcelTestFile => _universalModulExcelTestFile;
        /// <summary>
        /// Read live, so the value handed to Profiles in the constructor is the one stored at
        /// startup.
        /// </summary>
        public DataModel.Profiles.SteelMaterial BrMaterial => Settings.Default.BrMaterial;

        public UICultures UICulture
        {
            get { return _uiCulture; }
            set
            {
                // Saved to the shared Pelvilor.Common settings, so a Settings.Default.Save call
                // would not persist it.
                if (UpdateProperty(ref _uiCulture, value))
                {
                    Pelvilor.Common.Properties.SharedSettings.Default.UICulture = value.ToString();
                    Pelvilor.Common.Properties.SharedSettings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Each formula setter stores the enum name as text, which the constructor parses back with
        /// Enum.TryParse.
        /// </summary>
        public DataModel.CombinationsFormula CombinationsFormulaRoof
        {
            get { return _combinationsFormulaRoof; }
            set
            {
                if (UpdateProperty(ref _combinationsFormulaRoof, value))
                {
                    Settings.Default.CombinationsFormulaRoof = value.ToString();
                    Settings.Default.Save();
                }
            }
        }

        public DataModel.CombinationsFormula CombinationsFormulaFloor
        {
            get { return _combinationsFormulaFloor; }
            set
            {
                if (UpdateProperty(ref _combinationsFormulaFloor, value))
                {
                    Settings.Default.CombinationsFormulaFloor = value.ToString();
                    Settings.Default.Save();
                }
            }
        }

        public DataModel.CombinationsFormula CombinationsFormulaWall
        {
            get { return _combinationsFormulaWall; }
            set
            {
                if (UpdateProperty(ref _combinationsFormulaWall, value))
                {
                    Settings.Default.CombinationsFormulaWall = value.ToString();
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Maps the current CountryCode to its roof flag. Codes other than the five listed, such as
        /// AU or TalveDex, read the CEN flag.
        /// </summary>
        public bool UserCombinationsRoof
        {
            get
            {
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        return _userCombinationsRoofCz;
                    case CountryCode.Sk:
                        return _userCombinationsRoofSk;
                    case CountryCode.Pl:
                        return _userCombinationsRoofPl;
                    case CountryCode.Br:
                        return _userCombinationsRoofBr;
                    case CountryCode.CEN:
                        return _userCombinationsRoofCEN;
                    default:
                        return _userCombinationsRoofCEN;
                }
            }
            set
            {
                // The setter covers only the same five codes. For any other code the value is
                // dropped, and the getter keeps returning the CEN flag. For example, with
                // CountryCode Br, setting true updates _userCombinationsRoofBr and saves
                // UserCombinationsRoofBr.
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        if (UpdateProperty(ref _userCombinationsRoofCz, value))
                        {
                            Settings.Default.UserCombinationsRoofCz = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Sk:
                        if (UpdateProperty(ref _userCombinationsRoofSk, value))
                        {
                            Settings.Default.UserCombinationsRoofSk = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Pl:
                        if (UpdateProperty(ref _userCombinationsRoofPl, value))
                        {
                            Settings.Default.UserCombinationsRoofPl = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Br:
                        if (UpdateProperty(ref _userCombinationsRoofBr, value))
                        {
                            Settings.Default.UserCombinationsRoofBr = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.CEN:
                        if (UpdateProperty(ref _userCombinationsRoofCEN, value))
                        {
                            Settings.Default.UserCombinationsRoofCEN = value;
                            Settings.Default.Save();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Same country mapping as UserCombinationsRoof, including the CEN fallback on read and the
        /// ignored write for other codes.
        /// </summary>
        public bool UserCombinationsFloor
        {
            get
            {
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        return _userCombinationsFloorCz;
                    case CountryCode.Sk:
                        return _userCombinationsFloorSk;
                    case CountryCode.Pl:
                        return _userCombinationsFloorPl;
                    case CountryCode.Br:
                        return _userCombinationsFloorBr;
                    case CountryCode.CEN:
                        return _userCombinationsFloorCEN;
                    default:
                        return _userCombinationsFloorCEN;
                }
            }
            set
            {
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        if (UpdateProperty(ref _userCombinationsFloorCz, value))
                        {
                            Settings.Default.UserCombinationsFloorCz = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Sk:
                        if (UpdateProperty(ref _userCombinationsFloorSk, value))
                        {
                            Settings.Default.UserCombinationsFloorSk = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Pl:
                        if (UpdateProperty(ref _userCombinationsFloorPl, value))
                        {
                            Settings.Default.UserCombinationsFloorPl = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Br:
                        if (UpdateProperty(ref _userCombinationsFloorBr, value))
                        {
                            Settings.Default.UserCombinationsFloorBr = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.CEN:
                        if (UpdateProperty(ref _userCombinationsFloorCEN, value))
                        {
                            Settings.Default.UserCombinationsFloorCEN = value;
                            Settings.Default.Save();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Same country mapping as UserCombinationsRoof, including the CEN fallback on read and the
        /// ignored write for other codes.
        /// </summary>
        public bool UserCombinationsWall
        {
            get
            {
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        return _userCombinationsWallCz;
                    case CountryCode.Sk:
                        return _userCombinationsWallSk;
                    case CountryCode.Pl:
                        return _userCombinationsWallPl;
                    case CountryCode.Br:
                        return _userCombinationsWallBr;
                    case CountryCode.CEN:
                        return _userCombinationsWallCEN;
                    default:
                        return _userCombinationsWallCEN;
                }
            }
            set
            {
                switch (CountryCode)
                {
                    case CountryCode.Cz:
                        if (UpdateProperty(ref _userCombinationsWallCz, value))
                        {
                            Settings.Default.UserCombinationsWallCz = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Sk:
                        if (UpdateProperty(ref _userCombinationsWallSk, value))
                        {
                            Settings.Default.UserCombinationsWallSk = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Pl:
                        if (UpdateProperty(ref _userCombinationsWallPl, value))
                        {
                            Settings.Default.UserCombinationsWallPl = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.Br:
                        if (UpdateProperty(ref _userCombinationsWallBr, value))
                        {
                            Settings.Default.UserCombinationsWallBr = value;
                            Settings.Default.Save();
                        }
                        break;
                    case CountryCode.CEN:
                        if (UpdateProperty(ref _userCombinationsWallCEN, value))
                        {
                            Settings.Default.UserCombinationsWallCEN = value;
                            Settings.Default.Save();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Per-country altitudes are normally reached through GetAltitude and SetAltitude, which
        /// choose the property by CountryCode.
        /// </summary>
        public double AltitudeCZ
        {
            get { return _AltitudeCZ; }
            set
            {
                if (UpdateProperty(ref _AltitudeCZ, value))
                {
                    Settings.Default.AltitudeCZ = value;
                    Settings.Default.Save();
                }
            }
        }

        public double AltitudeSK
        {
            get { return _AltitudeSK; }
            set
            {
                if (UpdateProperty(ref _AltitudeSK, value))
                {
                    Settings.Default.AltitudeSK = value;
                    Settings.Default.Save();
                }
            }
        }

        public double AltitudeCEN
        {
            get { return _AltitudeCEN; }
            set
            {
                if (UpdateProperty(ref _AltitudeCEN, value))
                {
                    Settings.Default.AltitudeCEN = value;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Routes to the per-country altitude property. Br, AU and any unlisted code get a constant
        /// 400 that SetAltitude cannot change.
        /// </summary>
        public double GetAltitude()
        {
            switch (CountryCode)
            {
                case CountryCode.Cz:
                    return AltitudeCZ;
                case CountryCode.Sk:
                    return AltitudeSK;
                case CountryCode.Pl:
                    return AltitudePl;
                case CountryCode.CEN:
                    return AltitudeCEN;
                case CountryCode.Br:
                    return 400;
                case CountryCode.AU:
                    return 400;
                default:
                    return 400;
            }
        }

        /// <summary>
        /// Writes through the matching altitude property, so a changed value is saved at once. For
        /// Br, AU and other codes the call does nothing, and GetAltitude still returns 400.
        /// </summary>
        public void SetAltitude(double altitude)
        {
            switch (CountryCode)
            {
                case CountryCode.Cz:
                    AltitudeCZ = altitude;
                    break;
                case CountryCode.Sk:
                    AltitudeSK = altitude;
                    break;
                case CountryCode.Pl:
                    AltitudePl = altitude;
                    break;
                case CountryCode.CEN:
                    AltitudeCEN = altitude;
                    break;
                default:
                    break;
            }
        }
        public double AltitudePl
        {
            get { return _AltitudePl; }
            set
            {
                if (UpdateProperty(ref _AltitudePl, value))
                {
                    Settings.Default.AltitudePl = value;
                    Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Sk-only options are stored whatever the current CountryCode is.
        /// </summary>
        public bool OneRoofBuilding_SK
        {
            get { return _OneRoofBuilding_SK; }
            set
            {
                if (UpdateProperty(ref _OneRoofBuilding_SK, value))
                {
                    Settings.Default.OneRoofBuilding_SK = value;
                    Settings.Default.Save();
                }
            }
        }

        public bool Psi1AndPsi2_SK
        {
            get { return _Psi1AndPsi2_SK; }
            set
            {
                if (UpdateProperty(ref _Psi1AndPsi2_SK, value))
                {
                    Settings.Default.Psi1AndPsi2_SK = value;
                    Settings.Default.Save();
                }
            }
        }


        /// <summary>
        /// Returns the bool in the value attribute of the LogToGoogleAnalytics element under
        /// ZalveVan in ZalveVan.config. A missing file, element or attribute, an unparsable value,
        /// or any exception gives true. For example, value="False" gives false and value="no" gives
        /// true.
        /// </summary>
        public static bool ReadAppConfig()
        {
            // An exception from loading or querying the file is shown to the user, and the method
            // still returns true.
            try
            {
                var appConfig = GetXDocument("ZalveVan.config");
                // A null document means the file is absent, which falls through to true.
                if (appConfig != null)
                {
                    // Read the attribute element
                    if (bool.TryParse(ReadAttributeValue(appConfig.Descendants("ZalveVan")
                                    .Nodes()
                                    .Where(x => x.NodeType == XmlNodeType.Element)
                                    .Cast<XElement>(), "LogToGoogleAnalytics", "value"), out var result))
                    {
                        return result;
                    }
                }

            }
            catch (Exception ex)
            {
                // Shows the exception text with an error icon and no caption. Execution then
                // continues to the final return.
                MessageBox.Show(ex.Message, null, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            return true;
        }

        /// <summary>
        /// Paths come from ZalveVanTesting.config. A missing file or element leaves the matching
        /// property null. A load error shows the message and leaves the paths unset.
        /// </summary>
        private void ReadTestFilesSettings()
        {
            try
            {
                // Loading happens before any path is assigned, so if it throws, every path stays
                // null.
                var testFilesConfig = GetXDocument("ZalveVanTesting.config");
                if (testFilesConfig != null)
                {
                    // Descendants on the document includes the root, so a root element named
                    // ZalveVanTesting works. Only direct child elements of each such element are
                    // searched.
                    var elements = testFilesConfig.Descendants("ZalveVanTesting")
                                    .Nodes()
                                    .Where(x => x.NodeType == XmlNodeType.Element)
                                    .Cast<XElement>();

                    _cantileverExcelTestFile = ReadPath(elements, "CantileverTestFile");
                    _mezzanineExcelTestFile = ReadPath(elements, "MezzanineTestFile");
                    _sameSpanExcelTestFile = ReadPath(elements, "SameSpanTestFile");
                    _sideRailsExcelTestFile = ReadPath(elements, "SideRailsTestFile");
                    _universalModulExcelTestFile = ReadPath(elements, "UniversalModulTestFile");
                    _facadeUMExcelTestFile = ReadPath(elements, "FacadeUMTestFile");
                    _columnUMExcelTestFile = ReadPath(elements, "ColumnUMTestFile");
                    // This element name carries the Excel part, unlike the other seven.
                    _variableSpanExcelTestFile = ReadPath(elements, "VariableSpanExcelTestFile");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, null, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        private static XDocument GetXDocument(string fileName)
        {
            // Both config files are looked for in the folder given by
            // PathHelper.GetLocalAppDataFolderDir.
            var configFile = Path.Combine(PathHelper.GetLocalAppDataFolderDir(), fileName);
            if (File.Exists(configFile))
            {
                // XDocument.Load throws on malformed XML. Both callers catch that and show the
                // message.
                return XDocument.Load(configFile);
            }

            return null;
        }

        /// <summary>
        /// Test file elements keep their value in a path attribute, whereas ReadAppConfig reads a
        /// value attribute.
        /// </summary>
        private static string ReadPath(System.Collections.Generic.IEnumerable<XElement> elements, string requiredTestFile)
        {
            return ReadAttributeValue(elements, requiredTestFile, "path");
        }

        private static string ReadAttributeValue(System.Collections.Generic.IEnumerable<XElement> elements, string elementName, string attributeName)
        {
            // Matching is exact and case-sensitive against XName.ToString, which gives the
            // {namespace}name form for a namespaced element, so only elements outside a namespace
            // match a bare name. If names repeat, the first one in document order wins.
            var element = elements.FirstOrDefault(x => x.Name.ToString() == elementName);
            if (element != null)
            {
                // A present element without the attribute gives null, the same as a missing
                // element.
                return element.Attribute(attributeName)?.Value;
            }

            return null;
        }
        /// <summary>
        /// Callers persist only when this returns true. The comparison uses the stored value's
        /// Equals, so for enums, bools and doubles a repeated assignment returns false and nothing
        /// is saved; strings compare by content.
        /// </summary>
        private bool UpdateProperty<T>(ref T storage, T value)
        {
            if (!storage.Equals(value))
            {
                storage = value;
                return true;
            }
            return false;
        }
    }
}
