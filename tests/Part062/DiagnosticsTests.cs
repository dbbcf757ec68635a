using System;
using System.IO;
using PrideZa.Diagnostics;
using ZalveVan.Diagnostics;
using ZalveVan.Helpers;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    [Collection("LocalApplicationData")]
    public class DiagnosticsTests
    {
        [Fact]
        public void SettingsFileIsWrittenWhenMissingAndItsLevelsAreReadBack()
        {
            string file = Path.Combine(CommonHelpers.LocalApplicationDataPath(), "DiagnosticsSettings.xml");
            string kept = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                if (File.Exists(file)) File.Delete(file);
                var defaults = new PelvilorDiagnosticsSettings();
                Assert.True(File.Exists(file));
                Assert.Equal(LogLevel.Debug, defaults.DefaultLogLevel);
                Assert.False(defaults.DebugViewActive);

                File.WriteAllText(file, "<settings><s name=\"DefaultLogWriterLevel\"><value>Warning</value></s>"
                    + "<s name=\"LoggerLevels\"><name>shell</name><value>Error</value></s><s name=\"DebugViewActive\"><value>TRUE</value></s></settings>");
                var settings = new PelvilorDiagnosticsSettings();
                Assert.Equal(LogLevel.Warning, settings.DefaultLogLevel);
                Assert.Equal(LogLevel.Error, settings.GetRequiredLogLevelByLoggerName("shell"));
                Assert.Equal(LogLevel.Warning, settings.GetRequiredLogLevelByLoggerName("Shell"));
                Assert.True(settings.DebugViewActive);
            }
            finally
            {
                if (kept != null) File.WriteAllText(file, kept); else if (File.Exists(file)) File.Delete(file);
            }
        }

        [Fact]
        public void TheLogTakesEachLoggersLevelFromTheDiagnosticsSettingsFile()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            try
            {
                Directory.CreateDirectory(CommonHelpers.LocalApplicationDataPath());
                File.WriteAllText(Path.Combine(CommonHelpers.LocalApplicationDataPath(), "DiagnosticsSettings.xml"),
                    "<settings><setting name=\"DefaultLogWriterLevel\"><value>Information</value></setting>"
                    + "<setting name=\"LoggerLevels\"><name>shell.quiet</name><value>Error</value></setting></settings>");
                string logs = Path.Combine(root, "logs");

                using (InitDiagnostics.InitLogger(false, true, logs, false, LoggerCreationOptions.None))
                {
                    IIdeaLogger quiet = IdeaDiagnostics.GetLogger("shell.quiet");
                    quiet.LogDebug("quiet debug");
                    quiet.LogInformation("quiet information");
                    quiet.LogError("quiet error");
                    IIdeaLogger other = IdeaDiagnostics.GetLogger("shell.other");
                    other.LogDebug("other debug");
                    other.LogInformation("other information");
                }

                string log = File.ReadAllText(Assert.Single(Directory.GetFiles(logs)));
                Assert.Contains("quiet error", log);
                Assert.Contains("other information", log);
                Assert.DoesNotContain("quiet debug", log);
                Assert.DoesNotContain("quiet information", log);
                Assert.DoesNotContain("other debug", log);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        [Fact]
        public void EnvironmentTypeTakesOnlyTheListedValuesElseProduction()
        {
            var getter = new PelvilorCurrentUserInformationGetter();
            try
            {
                Environment.SetEnvironmentVariable("IDEA_ENVIRONMENT_TYPE", "beta");
                Assert.Equal("beta", getter.GetIdeaEnvironmentType());
                Environment.SetEnvironmentVariable("IDEA_ENVIRONMENT_TYPE", "Beta");
                Assert.Equal("production", getter.GetIdeaEnvironmentTypeString());
            }
            finally
            {
                Environment.SetEnvironmentVariable("IDEA_ENVIRONMENT_TYPE", null);
            }
        }
    }
}
