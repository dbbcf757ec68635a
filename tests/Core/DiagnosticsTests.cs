using System;
using System.IO;
using PrideZa.Diagnostics;
using Xunit;

namespace ZalveVan.Tests.Core
{
    public class DiagnosticsTests
    {
        [Fact]
        public void InitialisedLoggerWritesRenderedMessagesToTheRunFileAndCustomFile()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zalvevan-logs-" + Guid.NewGuid().ToString("N"));
            using (InitDiagnostics.InitLogger(false, false, folder, false, LoggerCreationOptions.AppendToFile))
            {
                IIdeaLogger logger = IdeaDiagnostics.GetLogger("tests.run");
                using (logger.PushProperty("Job", "purlins"))
                {
                    logger.LogInformation("Loaded {Count} spans", 3);
                }

                logger.LogDebug("not written without debugLogMessages");
                logger.LogWarning("Span {Index} skipped", 2, new InvalidOperationException("bad span"));
                IdeaLoggerFactory.Create("tests.own", LoggerCreationOptions.CustomFile).Info("own file");
            }

            string run = File.ReadAllText(Path.Combine(folder, Path.GetFileName(IdeaDiagnostics.LogFilePath)));
            Assert.Contains("[Information] tests.run: Loaded 3 spans {Job=purlins}", run);
            Assert.Contains("[Warning] tests.run: Span 2 skipped", run);
            Assert.Contains("InvalidOperationException: bad span", run);
            Assert.DoesNotContain("not written", run);
            Assert.DoesNotContain("own file", run);
            Assert.Contains("own file", File.ReadAllText(Path.Combine(folder, "tests.own.log")));
            Directory.Delete(folder, true);
        }
    }
}
