/*
 * Reads logging settings from an XML file in the local application data folder, writing a default
 * file first when none exists, and exposes them to the diagnostics framework. The constructor does
 * all the loading: it sets the default level, the shared per-logger level table and the debug view
 * flag. Any exception during loading is logged, and the values already set are kept.
 * GetRequiredLogLevelByLoggerName looks up a logger's level in that table and falls back to the
 * default. The remaining members return fixed analytics settings or build log and cache folder
 * paths.
 */
namespace ZalveVan.Diagnostics;

using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

public class PelvilorDiagnosticsSettings : IIdeaDiagnosticsSettings
{
    /// <summary>
    /// Starts as Debug; the constructor replaces it only when the file has a DefaultLogWriterLevel
    /// setting whose value parses.
    /// </summary>
    public LogLevel DefaultLogLevel { get; } = LogLevel.Debug;

    /// <summary>
    /// Static, so every instance reads and writes one table; keys are logger names, and a later
    /// entry with the same name overwrites an earlier one.
    /// </summary>
    private static readonly Dictionary<string, LogLevel> loggerLogLevels = [];

    private readonly IIdeaLogger ideaLogger = LogFactory.GetLogger("Designer.DiagnosticsSettings", LoggerCreationOptions.Default);

    public PelvilorDiagnosticsSettings()
    {
        DebugViewActive = false;
        string diagnosticsSettingsFilePath = string.Empty;
        try
        {
            // Settings are loaded only when the system reports a non-empty local application data
            // folder; otherwise the defaults stay and a debug message is logged.
            if (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) != string.Empty)
            {
                string? localApplicationDataPath = Helpers.CommonHelpers.LocalApplicationDataPath();
                if (!string.IsNullOrEmpty(localApplicationDataPath))
                {
                    ideaLogger.Info("Writing settings into " + localApplicationDataPath + " folder.");
                    DirectoryInfo dirInfo = Directory.CreateDirectory(localApplicationDataPath);
                }

                diagnosticsSettingsFilePath = Path.Combine(localApplicationDataPath, "DiagnosticsSettings.xml");
                // GenerateConfig catches its own errors, so a failed write shows up only as a load
                // exception on the next step, handled by the catch below.
                if (File.Exists(diagnosticsSettingsFilePath) == false)
                {
                    ideaLogger.Info("Writing settings into " + diagnosticsSettingsFilePath, LoggerCreationOptions.SaveToStorage);
                    GenerateConfig(diagnosticsSettingsFilePath);
                }

                ideaLogger.Debug("Loading settings from " + diagnosticsSettingsFilePath);
                XDocument document = XDocument.Load(diagnosticsSettingsFilePath);

                // Takes only element children of the root settings element; each setting is
                // identified by the value of its first attribute.
                IEnumerable<XElement> settingsElements = document.Elements("settings").Nodes().Where((XNode x) => x.NodeType == XmlNodeType.Element).Cast<XElement>();
                XElement? settingElement = settingsElements.FirstOrDefault((XElement x) => x.FirstAttribute!.Value == "DefaultLogWriterLevel");
                if (settingElement != null)
                {
                    string value = settingElement.Element("value")!.Value;
                    ideaLogger.Info(message: "Setting Default log level value as " + value + ".", options: LoggerCreationOptions.SaveToStorage);
                    // Enum.Parse accepts enum names (case-sensitive) or numbers; an unknown value
                    // throws, the remaining settings are skipped, and the catch logs the error.
                    DefaultLogLevel = (LogLevel)Enum.Parse(typeof(LogLevel), value);
                }
                else
                {
                    ideaLogger.Info("Setting Default log level value.", LoggerCreationOptions.SaveToStorage);
                }

                // Each LoggerLevels element adds one entry; for example, name Foo with value Info
                // makes GetRequiredLogLevelByLoggerName("Foo") return Info.
                foreach (XElement item in from XElement x in document.Elements("settings").Nodes().Where((XNode x) => x.NodeType == XmlNodeType.Element).Cast<XElement>()
                     where x.FirstAttribute!.Value == "LoggerLevels"
                     select x)
                {
                    string key = item.Element("name")!.Value;
                    string value2 = item.Element("value")!.Value;
                    ideaLogger.Debug("Setting logger " + key + " = " + value2 + ".");
                    loggerLogLevels[key] = (LogLevel)Enum.Parse(typeof(LogLevel), value2);
                }

                XElement? debugViewElement = settingsElements.FirstOrDefault((XElement x) => x.FirstAttribute!.Value == "DebugViewActive");
                if (debugViewElement != null)
                {
                    string value3 = debugViewElement.Element("value")!.Value;
                    ideaLogger.Info(message: "DebugViewActive is set to " + value3 + ".", options: LoggerCreationOptions.SaveToStorage);
                    // Only "true" in any letter case sets the flag; values such as "yes" or "1"
                    // leave it false.
                    DebugViewActive = value3.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    ideaLogger.Info("Setting DebugViewActive log level value.", LoggerCreationOptions.SaveToStorage);
                }

                ideaLogger.Info("Settings loaded.", LoggerCreationOptions.SaveToStorage);
            }
            else
            {
                ideaLogger.Debug("Error while reading settings from configuration file.");
            }
        }
        catch (Exception ex)
        {
            ideaLogger.ErrorException("Error while reading settings from configuration file '" + diagnosticsSettingsFilePath + "'.", ex, LoggerCreationOptions.SaveToStorage);
        }

        // Runs after the try block, so the summary is logged even when loading failed and shows
        // whatever values were set.
        ideaLogger.Debug("Settings:" + Environment.NewLine + $"  {nameof(DefaultLogLevel)}:     {this.DefaultLogLevel}{Environment.NewLine}  {nameof(loggerLogLevels)}: {loggerLogLevels.Count}{Environment.NewLine}" + $"  {nameof(DebugViewActive)}: {this.DebugViewActive}");
    }

    public bool DebugViewActive { get; }

    public string ProductionGAMeasurementId => "YOUR_PRODUCTION_GA_MEASUREMENT_ID";

    public string TestingGAMeasurementId => "YOUR_TESTING_GA_MEASUREMENT_ID";

    public bool ShaferDebugLoggingActive { get; } = false;

    public string TestingGAEndPointUri => "https://www.google-analytics.com/debug/mp/collect";

    public string ProductionGAEndPointUri => "https://www.google-analytics.com/mp/collect";

    private void GenerateConfig(string diagnosticsSettingsFilePath)
    {
        try
        {
            // FileMode.Create overwrites any existing file, and the whole default config buffer is
            // written in one call.
            using (FileStream stream = new FileStream(diagnosticsSettingsFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite, 4096, FileOptions.None))
            {
                byte[] bytes = Helpers.CommonHelpers.DefaultDiagnosticsConfig(true).CreateUTF8Buffer();
                stream.Write(bytes, 0, bytes.Length);
            }

            ideaLogger.Info("Default config written to " + diagnosticsSettingsFilePath, LoggerCreationOptions.SaveToStorage);
        }
        catch (Exception ex)
        {
            ideaLogger.ErrorException("Cannot write config into: '" + diagnosticsSettingsFilePath + "'", ex, LoggerCreationOptions.SaveToStorage);
        }
    }

    public LogLevel GetRequiredLogLevelByLoggerName(string name)
    {
        // Names not in the table get DefaultLogLevel, and so does every name while the table is
        // empty.
        return loggerLogLevels.TryGetValue(name, out LogLevel logLevel) ? logLevel : this.DefaultLogLevel;
    }

    public string GetLogDirectoryPath()
    {
        // The log and Sentry paths join the same two folders with a fixed leaf name; neither
        // folder is created here.
        return Path.Combine(Helpers.CommonHelpers.GetLocalApplicationData(), Helpers.CommonHelpers.GetPelvilorDataPath(), "Logs");
    }

    public string GetSentryCachePath()
    {
        return Path.Combine(Helpers.CommonHelpers.GetLocalApplicationData(), Helpers.CommonHelpers.GetPelvilorDataPath(), "Sentry");
    }
}
