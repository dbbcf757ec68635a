/*
 * Stores user-scoped .NET settings as XML in two files per version. user.config sits under local
 * app data and roaming.config under roaming app data, each in company, product and
 * assembly-version folders. Settings that carry SettingsManageabilityAttribute go to the roaming
 * file, and all others go to the local one. Both files load lazily into static XmlDocument caches
 * that reads and writes edit in memory. SetPropertyValues, Reset and Upgrade persist them through
 * SaveSettings. Upgrade and GetPreviousVersion find the highest lower-versioned sibling folder and
 * read values from its file. Each value lives at Settings/section/settingName, where the section
 * comes from the settings group and key.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Xml;

namespace Pelvilor.Common.Configuration
{
  public abstract class SharedSettingsProviderBase : SettingsProvider, IApplicationSettingsProvider
  {
    /// <summary>
    /// Derived types supply the company and product names, which become the first two folder levels
    /// under the app data folders.
    /// </summary>
    protected abstract string CompanyName { get; }
    protected abstract string ProductName { get; }

    /// <summary>
    /// Name of the XML root element; every XPath used here starts from it.
    /// </summary>
    protected virtual string Root
    {
      get
      {
        return "Settings";
      }
    }

    protected virtual string UserConfig
    {
      get
      {
        return "user.config";
      }
    }

    protected virtual string RoamingConfig
    {
      get
      {
        return "roaming.config";
      }
    }

    /// <summary>
    /// An empty name falls back to "SharedSettingsProvider" because the base Initialize rejects a
    /// null or empty name.
    /// </summary>
    public override void Initialize(string name, NameValueCollection config)
    {
      if (string.IsNullOrEmpty(name))
      {
        name = "SharedSettingsProvider";
      }

      base.Initialize(name, config);
    }

    /// <summary>
    /// The name is fixed, and the setter discards any assigned value.
    /// </summary>
    public override string ApplicationName
    {
      get
      {
        return "SharedSettingsProvider";
      }
      set { }
    }

    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection)
    {
      string sectionName = GetSectionName(context);

      SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
      foreach (SettingsProperty setting in collection)
      {
        #region Validation
        // Only user-scoped settings are supported; one application-scoped setting aborts the whole
        // read.
        if (setting.Attributes[typeof(ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute)
        {
          throw new Exception("SharedSettingsProvider: An application-scoped setting was encountered but the current configuration only supports user-scoped settings.");
        }
        #endregion

        string name = setting.Name;

        SettingsPropertyValue value = new SettingsPropertyValue(setting);
        ReadValue(value, setting, sectionName);
        // Freshly read values are marked clean so they count as unchanged until the application
        // assigns them.
        value.IsDirty = false;

        values.Add(value);
      }

      return values;
    }

    /// <summary>
    /// Each value is written into its in-memory document, then both cached documents are saved
    /// together.
    /// </summary>
    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection values)
    {
      string sectionName = GetSectionName(context);

      foreach (SettingsPropertyValue value in values)
      {
        SetValue(value, sectionName);
      }

      SaveSettings();
    }

    /// <summary>
    /// Removes the section from both documents and saves. It then clears the caches so the next
    /// access reloads from disk.
    /// </summary>
    public void Reset(SettingsContext context)
    {
      string sectionName = GetSectionName(context);
      RemoveSection(sectionName);
      SaveSettings();

      mySettingsXML = null;
      myRoamingSettingsXML = null;
    }

    /// <summary>
    /// Splits the properties by target file, because each group must be read from its own
    /// previous-version file. An empty group is skipped.
    /// </summary>
    public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
    {
      SettingsPropertyCollection localSettings = new SettingsPropertyCollection();
      SettingsPropertyCollection roamingSettings = new SettingsPropertyCollection();

      // break settings list between roaming and local
      foreach (SettingsProperty setting in properties)
      {
        if (IsRoamingSetting(setting))
        {
          roamingSettings.Add(setting);
        }
        else
        {
          localSettings.Add(setting);
        }
      }


      if (roamingSettings.Count > 0)
      {
        Upgrade(context, roamingSettings, true);
      }
      if (localSettings.Count > 0)
      {
        Upgrade(context, localSettings, false);
      }
    }

    /// <summary>
    /// Reads one property from the previous version's file. If no earlier version file is found, it
    /// returns a value whose PropertyValue is null.
    /// </summary>
    public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
    {
      bool isRoaming = IsRoamingSetting(property);
      string prevFile = GetPreviousConfigFileName(isRoaming);

      if (!string.IsNullOrEmpty(prevFile))
      {
        SettingsPropertyCollection collection = new SettingsPropertyCollection();
        collection.Add(property);

        SettingsPropertyValueCollection values = GetSettingValuesFromFile(prevFile, GetSectionName(context), collection);
        return values[property.Name];
      }

      return new SettingsPropertyValue(property) { PropertyValue = null };
    }

    /// <summary>
    /// Returns null for folder names that are not versions, such as "logs", or a single number such
    /// as "1", which the Version constructor rejects.
    /// </summary>
    private System.Version CreateVersion(string name)
    {
      System.Version version = null;

      try
      {
        version = new System.Version(name);
      }
      catch (ArgumentException)
      {
        version = null;
      }
      catch (OverflowException)
      {
        version = null;
      }
      catch (FormatException)
      {
        version = null;
      }

      return version;
    }

    private bool IsUserSetting(SettingsProperty setting)
    {
      bool isUserSetting = setting.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
      bool isApplicationSetting = setting.Attributes[typeof(ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute;

      if (isUserSetting && isApplicationSetting)
      {
        throw new ConfigurationErrorsException("BothScopeAttributes");
      }

      if (!isUserSetting && !isApplicationSetting)
      {
        throw new ConfigurationErrorsException("NoScopeAttributes");
      }

      return isUserSetting;
    }

    /// <summary>
    /// Roaming is decided only by whether SettingsManageabilityAttribute is present, whatever its
    /// value.
    /// </summary>
    private static bool IsRoamingSetting(SettingsProperty setting)
    {
      if (setting.Attributes[typeof(SettingsManageabilityAttribute)] is SettingsManageabilityAttribute)
      {
        return true;
      }
      return false;
    }

    private string GetPreviousConfigFileName(bool isRoaming)
    {
      // The result is cached per file kind, but a null result is not cached, so a failed lookup is
      // repeated on every call.
      string prevConfigFile = isRoaming ? myPrevRoamingConfigFileName : myPrevLocalConfigFileName;

      if (string.IsNullOrEmpty(prevConfigFile))
      {
        string currentConfigFile = GetConfigFileName(isRoaming);

        string userPath = Path.GetDirectoryName(currentConfigFile);
        System.Version currentVersion = this.CurrentVersion;
        System.Version bestVersion = null;
        DirectoryInfo bestFolder = null;
        string bestConfigFile = null;

        // The search covers the sibling folders of the current version folder, that is, the
        // children of the product folder.
        if (currentVersion != null)
        {
          //Parent folder
          DirectoryInfo parentDir = Directory.GetParent(userPath);

          //Check if parent folder already exists
          if (parentDir.Exists)
          {
            // find out if there are any other versions of user.config
            foreach (DirectoryInfo folder in parentDir.GetDirectories())
            {
              //V zavislosti na verzi aplikace je user.config ulozen v separatnim adresari
              System.Version folderVersion = CreateVersion(folder.Name);

              if ((folderVersion != null) && (folderVersion < currentVersion))
              {
                // remember the best one (biggest version number which is less than current)
                if (bestVersion == null)
                {
                  bestVersion = folderVersion;
                  bestFolder = folder;
                }
                else if (folderVersion > bestVersion)
                {
                  bestVersion = folderVersion;
                  bestFolder = folder;
                }
              }
            }
            if (bestFolder != null)
            {
              // The previous file keeps the current file's name, only inside the older version
              // folder.
              bestConfigFile = Path.Combine(bestFolder.FullName, Path.GetFileName(currentConfigFile));
            }
            // File.Exists returns false for null, so this also covers the case where no older
            // folder was found.
            if (File.Exists(bestConfigFile))
            {
              prevConfigFile = bestConfigFile;
            }

          }
        }

        if (isRoaming)
        {
          myPrevRoamingConfigFileName = prevConfigFile;
        }
        else
        {
          myPrevLocalConfigFileName = prevConfigFile;
        }
      }

      return prevConfigFile;
    }

    private string GetSectionName(SettingsContext context)
    {
      // The section is the settings group name, extended with the settings key when one is set:
      // group "MySettings" with key "A" gives "MySettings.A".
      string groupName = (string)context["GroupName"];
      string settingsKey = (string)context["SettingsKey"];

      string sectionName = groupName;
      if (!string.IsNullOrEmpty(settingsKey))
      {
        sectionName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", groupName, settingsKey);
      }

      // Encoding turns characters that are invalid in XML names into escapes, so a space becomes
      // _x0020_. The section can then serve as an element name and an XPath step.
      return XmlConvert.EncodeLocalName(sectionName);
    }

    private SettingsPropertyValueCollection GetSettingValuesFromFile(string configFileName, string sectionName, SettingsPropertyCollection properties)
    {
      SettingsPropertyValueCollection values = new SettingsPropertyValueCollection();
      try
      {
        // A missing file gives an empty collection rather than an error.
        if (File.Exists(configFileName)) // if config file exists, read settings from it
        {
          XmlDocument doc = new XmlDocument();
          doc.Load(configFileName);

          foreach (SettingsProperty setting in properties)
          {
            string name = setting.Name;

            SettingsPropertyValue value = new SettingsPropertyValue(setting);
            // Reads from this freshly loaded document, not from the cached ones, so the previous
            // version's file never enters the current settings.
            ReadValue(doc, value, setting, sectionName);
            value.IsDirty = false;

            values.Add(value);
          }
        }
      }
      catch
      {
        //  Should happen only if the config file be invalid.
      }

      return values;
    }

    /// <summary>
    /// The assert grants read and path-discovery access to any file for this method, which scans
    /// older version folders.
    /// </summary>
    [FileIOPermission(System.Security.Permissions.SecurityAction.Assert, AllFiles = FileIOPermissionAccess.PathDiscovery | FileIOPermissionAccess.Read)]
    private void Upgrade(SettingsContext context, SettingsPropertyCollection properties,
    bool isRoaming)
    {
      string prevFile = GetPreviousConfigFileName(isRoaming);

      if (!string.IsNullOrEmpty(prevFile))
      {
        SettingsPropertyCollection upgradeProperties = new SettingsPropertyCollection();

        foreach (SettingsProperty property in properties)
        {
          // Properties marked with NoSettingsVersionUpgradeAttribute keep their current values.
          if (!(property.Attributes[typeof(NoSettingsVersionUpgradeAttribute)] is NoSettingsVersionUpgradeAttribute))
          {
            upgradeProperties.Add(property);
          }
        }

        SettingsPropertyValueCollection values =
            GetSettingValuesFromFile(prevFile, GetSectionName(context), upgradeProperties);

        // Writing through SetPropertyValues also saves both files into the current version
        // folders.
        SetPropertyValues(context, values);
      }
    }

    #region SettingsXML property

    /// <summary>
    /// Static, so one local document is shared by every instance and every derived provider in the
    /// process.
    /// </summary>
    private static XmlDocument mySettingsXML = null;

    private XmlDocument SettingsXML
    {
      get
      {
        // Lazy load: the outer test skips the lock once a document exists, and the inner test
        // repeats the check after acquiring myLock.
        if (mySettingsXML == null)
        {
          lock (myLock)
          {
            if (mySettingsXML == null)
            {
              mySettingsXML = new XmlDocument();
              // A missing file yields an in-memory document with only the declaration and an empty
              // root element. Nothing is written to disk until SaveSettings.
              if (File.Exists(GetConfigFileName(false)))
              {
                mySettingsXML.Load(GetConfigFileName(false));
              }
              else
              {
                var xmlDec = mySettingsXML.CreateXmlDeclaration("1.0", "utf-8", string.Empty);

                mySettingsXML.AppendChild(xmlDec);

                XmlNode newChild = null;

                newChild = mySettingsXML.CreateNode(XmlNodeType.Element, this.Root, string.Empty);

                //Xml<Settings>
                mySettingsXML.AppendChild(newChild);
              }
            }
          }
        }
        return mySettingsXML;
      }
    }
    #endregion

    #region RoamingSettingsXML property
    /// <summary>
    /// Same lazy pattern as SettingsXML, for the roaming file.
    /// </summary>
    private static XmlDocument myRoamingSettingsXML = null;

    private XmlDocument RoamingSettingsXML
    {
      get
      {
        if (myRoamingSettingsXML == null)
        {
          lock (myLock)
          {
            if (myRoamingSettingsXML == null)
            {
              myRoamingSettingsXML = new XmlDocument();
              if (File.Exists(GetConfigFileName(true)))
              {
                myRoamingSettingsXML.Load(GetConfigFileName(true));
              }
              else
              {
                var xmlDec = myRoamingSettingsXML.CreateXmlDeclaration("1.0", "utf-8", string.Empty);

                myRoamingSettingsXML.AppendChild(xmlDec);

                XmlNode newChild = null;

                newChild = myRoamingSettingsXML.CreateNode(XmlNodeType.Element, this.Root, string.Empty);

                //XmlDocument <Settings>
                myRoamingSettingsXML.AppendChild(newChild);
              }
            }
          }
        }
        return myRoamingSettingsXML;
      }
    }

    #endregion

    private void SaveSettings()
    {
      // Creates the version folder before saving, since XmlDocument.Save does not create
      // directories.
      if (!System.IO.Directory.Exists(Path.GetDirectoryName(GetConfigFileName(false))))
      {
        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(GetConfigFileName(false)));
      }

      // Only documents that have been loaded are saved; an unloaded one leaves its file untouched.
      if (mySettingsXML != null)
      {
        mySettingsXML.Save(GetConfigFileName(false));
      }

      if (!System.IO.Directory.Exists(Path.GetDirectoryName(GetConfigFileName(true))))
      {
        System.IO.Directory.CreateDirectory(Path.GetDirectoryName(GetConfigFileName(true)));
      }

      if (myRoamingSettingsXML != null)
      {
        myRoamingSettingsXML.Save(GetConfigFileName(true));
      }
    }

    private string GetConfigFileName(bool isRoaming)
    {
      String path2 = null;

      if (isRoaming)
      {
        path2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), CompanyName);
      }
      else
      {
        path2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), CompanyName);
      }

      path2 = Path.Combine(path2, ProductName);

      path2 = Path.Combine(path2, this.CurrentVersion.ToString());

      if (isRoaming)
      {
        path2 = Path.Combine(path2, this.RoamingConfig);
      }
      else
      {
        path2 = Path.Combine(path2, this.UserConfig);
      }

      return path2;
    }

    private void ReadValue(SettingsPropertyValue settingsPropertyValue, SettingsProperty settingsProperty, string sectionName)
    {
      if (IsRoamingSetting(settingsProperty))
      {
        ReadValue(this.RoamingSettingsXML, settingsPropertyValue, settingsProperty, sectionName);
      }
      else
      {
        ReadValue(this.SettingsXML, settingsPropertyValue, settingsProperty, sectionName);
      }
    }

    private void ReadValue(XmlDocument doc, SettingsPropertyValue settingsPropertyValue, SettingsProperty settingsProperty, string sectionName)
    {
      // Looks up Settings/section/name, using the root, the section and the setting name as XPath
      // steps.
      XmlNode settingNode = doc.SelectSingleNode(string.Format("{0}/{1}/{2}", this.Root, sectionName, settingsProperty.Name));

      if (settingNode != null)
      {
        // The stored text becomes the serialized value, so conversion to the property type happens
        // later, when PropertyValue is read.
        settingsPropertyValue.SerializedValue = settingNode.InnerText;
      }
      else
      {
        // A missing node falls back to the declared default, or else to a null property value.
        if (settingsProperty.DefaultValue != null)
        {
          settingsPropertyValue.SerializedValue = settingsProperty.DefaultValue;
        }
        else
        {
          settingsPropertyValue.PropertyValue = null;
        }
      }
    }

    private void SetValue(SettingsPropertyValue propVal, string section)
    {
      XmlElement SectionNode = null;
      XmlElement SettingNode = null;

      // Check to see if the node exists, if so then set it's new value
      try
      {
        if (IsRoamingSetting(propVal.Property))
        {
          SettingNode = (XmlElement)RoamingSettingsXML.SelectSingleNode(this.Root + "/" + section + "/" + propVal.Name);
        }
        else
        {
          SettingNode = (XmlElement)SettingsXML.SelectSingleNode(this.Root + "/" + section + "/" + propVal.Name);
        }
      }
      catch
      {
        // A failed lookup is treated as a missing node, so the code below creates the section and
        // the setting.
        SettingNode = null; //causes the section to be added
      }
      // An existing node is updated in place, and this path never creates a new section.
      if (SettingNode != null)
      {
        // A null serialized value removes the existing node, so the next read falls back to the default.
        if (propVal.SerializedValue == null)
        {
          SettingNode.ParentNode.RemoveChild(SettingNode);
        }
        else
        {
          SettingNode.InnerText = propVal.SerializedValue.ToString();
        }
        return;
      }


      // This action will get called the very 1st time our app writes to the config file
      if (IsRoamingSetting(propVal.Property))
      {
        // Check to see if the section node (e.g. <MySettings>) exists 
        SectionNode = (XmlElement)RoamingSettingsXML.SelectSingleNode(this.Root + "/" + section);

        //create the section node
        if (SectionNode == null)
        {
          SectionNode = this.RoamingSettingsXML.CreateElement(section);
          RoamingSettingsXML.SelectSingleNode(this.Root).AppendChild(SectionNode);
        }

        //create the setting node and set its value
        if (propVal.SerializedValue != null)
        {
          // Only non-null values get an element. A null value leaves just the section, so later
          // reads fall back to the default.
          SettingNode = RoamingSettingsXML.CreateElement(propVal.Name);

          SettingNode.InnerText = propVal.SerializedValue.ToString();

          SectionNode.AppendChild(SettingNode);
        }
      }
      else
      {
        // Check to see if the section node (e.g. <MySettings>) exists 
        SectionNode = (XmlElement)SettingsXML.SelectSingleNode(this.Root + "/" + section);
        if (SectionNode == null)
        {
          SectionNode = SettingsXML.CreateElement(section);
          SettingsXML.SelectSingleNode(this.Root).AppendChild(SectionNode);
        }
        //create the setting node and set its value
        if (propVal.SerializedValue != null)
        {
          SettingNode = SettingsXML.CreateElement(propVal.Name);
          SettingNode.InnerText = propVal.SerializedValue.ToString();

          //add setting to section node
          SectionNode.AppendChild(SettingNode);
        }
      }
    }

    /// <summary>
    /// Lock used for the lazy loads of both cached documents.
    /// </summary>
    private readonly object myLock = new object();

    #region CurrentVersion property
    private System.Version CurrentVersion
    {
      get
      {
        // GetType() returns the runtime type, so this is the version of the assembly that holds
        // the concrete derived provider.
        return this.GetType().Assembly.GetName().Version;
      }
    }
    #endregion



    /// <summary>
    /// Cached paths of the previous version's roaming and local files, filled on the first
    /// successful lookup.
    /// </summary>
    private string myPrevRoamingConfigFileName;
    private string myPrevLocalConfigFileName;

    private void RemoveSection(string sectionName)
    {
      // Removes the section from both documents, because one group's settings can be split between
      // the local and roaming files.
      XmlNode SectionNode = SettingsXML.SelectSingleNode(Root + "/" + sectionName);

      if (SectionNode != null)
      {
        SettingsXML.SelectSingleNode(Root).RemoveChild(SectionNode);
      }

      SectionNode = RoamingSettingsXML.SelectSingleNode(Root + "/" + sectionName);

      if (SectionNode != null)
      {
        RoamingSettingsXML.SelectSingleNode(Root).RemoveChild(SectionNode);
      }
    }
  }
}
