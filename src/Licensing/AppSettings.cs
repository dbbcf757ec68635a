/*
 * Implements IApplicationSettings by caching report culture, UI culture, country code and project
 * directory when it is constructed, while print-email and surface treatment are read again on
 * every access. The four cached setters go through SetField, so their write-back and the
 * SingletonHolder0732 call that follows it run only when the value really changes. When the
 * constructor's check passes, LoadTestFiles reads four Excel test file paths from an XML file;
 * otherwise those properties stay null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.Resources;
using Unity;

namespace Licensing
{
    internal sealed class AppSettings : IApplicationSettings
    {
        private string cantileverExcelTestFile;
        private CountryCode countryCode;
        private string mezzanineExcelTestFile;
        private UICultures reportCulture;
        private string sameSpanExcelTestFile;
        private string sideRailsExcelTestFile;
        private UICultures uiCulture;
        private string projectDir;
        /// <summary>
        /// Created once for each settings object, so UserInfo always returns this same instance and
        /// every caller shares its dirty flag.
        /// </summary>
        private readonly IUserInfo userInfo = new UserInfoData();

        public AppSettings()
        {
            // Enum.TryParse leaves the field at the enum's default value when the stored text
            // names no member, so an unknown culture or country does not throw.
            Enum.TryParse<UICultures>(SingletonHolder68.Invoke(Holder0122.Call()), out reportCulture);
            Enum.TryParse<UICultures>(SingletonHolder60.Invoke(SingletonHolder69.Call()), out uiCulture);
            Enum.TryParse<CountryCode>(SingletonHolder88.Invoke(Holder0122.Call()), out countryCode);
            projectDir = SingletonHolder059.Invoke(Holder0122.Call());
            // The test file paths are loaded only when this check passes; otherwise the four test
            // file properties return null.
            if (SharedHolder134.Call(ResourceStrings.Get(1115)))
            {
                LoadTestFiles();
            }
        } // AppSettings

        public string CantileverExcelTestFile
            => this.cantileverExcelTestFile;

        public CountryCode CountryCode
        {
            get
                => this.countryCode;
            set
            {
                if (this.SetField<CountryCode>(ref this.countryCode, value))
                {
                    // Stored as the enum's name text and then followed by the same
                    // SingletonHolder0732 call that UserInfoData.Save makes.
                    SentinelSlot50.Invoke(Holder0122.Call(), value.ToString());
                    SingletonHolder0732.Invoke(Holder0122.Call());
                }
            }
        } // CountryCode

        public string MezzanineExcelTestFile
            => this.mezzanineExcelTestFile;

        public bool PrintEmail
            => PrintEmailAccessor.Invoke(Holder0122.Call());

        public string ProjectDir
        {
            get
                => this.projectDir;
            set
            {
                if (this.SetField<string>(ref this.projectDir, value))
                {
                    Holder051.Invoke(Holder0122.Call(), value);
                    SingletonHolder0732.Invoke(Holder0122.Call());
                }
            }
        }

        public UICultures ReportCulture
        {
            get
                => this.reportCulture;
            set
            {
                if (this.SetField<UICultures>(ref this.reportCulture, value))
                {
                    Bastion.Invoke(Holder0122.Call(), value.ToString());
                    SingletonHolder0732.Invoke(Holder0122.Call());
                }
            }
        }

        public string SameSpanExcelTestFile
            => this.sameSpanExcelTestFile;

        public string SideRailsExcelTestFile
            => this.sideRailsExcelTestFile;

        public SurfaceTreatment SurfaceTreatment
            => Holder035.Invoke(Holder0122.Call());

        public UICultures UICulture
        {
            get
                => this.uiCulture;
            set
            {
                if (this.SetField<UICultures>(ref this.uiCulture, value))
                {
                    // Unlike the other setters, this one writes to the object from
                    // SingletonHolder69 and makes its follow-up call there too, which is the same
                    // source the constructor reads UI culture from.
                    SingletonHolder109.Invoke(SingletonHolder69.Call(), value.ToString());
                    SingletonHolder0732.Invoke(SingletonHolder69.Call());
                }
            }
        }

        public IUserInfo UserInfo
            => this.userInfo;

        private void LoadTestFiles()
        {
            // Any exception, including one raised while the XML is walked, is shown in an OK
            // message box with the Hand icon and then swallowed, so construction still succeeds
            // and fields not yet assigned stay null.
            try
            {
                var testFilesPath = Holder120.Call(SentinelSlot12.Call(), ResourceStrings.Get(17153));
                if (SharedHolder28.Call(testFilesPath))
                {
                    // Only nodes reported as elements reach Cast<XElement>, which would throw on
                    // text or comment nodes. The query is deferred, so each ReadTestFile call
                    // below walks the nodes again.
                    var testFileElements = (from node in Holder006.Invoke(Holder117.Call(testFilesPath), Davit.Call(ResourceStrings.Get(17218))).Nodes()
                                            where Dormer.Invoke(node) == XmlNodeType.Element
                                            select node).Cast<XElement>();
                    this.cantileverExcelTestFile = ReadTestFile(testFileElements, ResourceStrings.Get(17269));
                    this.mezzanineExcelTestFile = ReadTestFile(testFileElements, ResourceStrings.Get(17306));
                    this.sameSpanExcelTestFile = ReadTestFile(testFileElements, ResourceStrings.Get(17341));
                    this.sideRailsExcelTestFile = ReadTestFile(testFileElements, ResourceStrings.Get(17374));
                }
            }
            catch (Exception ex)
            {
                ConfirmationPrompt.Call(SingletonHolder1173.Invoke(ex), null, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        } // LoadTestFiles

        /// <summary>
        /// Returns the attribute value of the first element whose transformed name matches
        /// targetName. It returns null when no element matches or when the matching element lacks
        /// the attribute. Later duplicates are ignored.
        /// </summary>
        private static string ReadTestFile(IEnumerable<XElement> elements, string targetName)
        {
            var elementName = targetName;
            var element = elements.FirstOrDefault(new Func<XElement, bool>(candidate =>
            {
                return SingletonHolder1013.Call(SentinelSlot46.Invoke(ElementNameAccessor.Invoke(candidate)), elementName);
            }));
            if (element != null)
            {
                var attribute = SingletonHolder1042.Invoke(element, Davit.Call(ResourceStrings.Get(17409)));
                if (attribute == null)
                {
                    return null;
                }
                return Holder1332.Call(attribute);
            }
            return null;
        } // ReadTestFile

        /// <summary>
        /// Assigns the value and returns true only when it differs by Equals. For example, setting
        /// CountryCode to its current value returns false, and nothing is written back.
        /// </summary>
        private bool SetField<T>(ref T field, T value)
        {
            if (!field.Equals(value))
            {
                field = value;
                return true;
            }
            return false;
        } // SetField
    }
}
