using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Exceptions;
using PrideZa.AppErrorHandler.Extensions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;
using PrideZa.SupportCenterConnector;
using Xunit;

namespace ZalveVan.Tests.Part035
{
    // The error handler's own dialog is a WPF window, which does not run here: these tests take the
    // paths that log a failure without a dialog, the system box it falls back on, and the support
    // link it builds for a dialog.
    public class ErrorHandlerTests
    {
        private class SystemBoxes : IWindowsMessageBoxWrapper
        {
            public readonly List<string> Shown = new();

            public void ShowCriticalDialog(string message, string title) => Shown.Add(message);

            public void ShowErrorDialog(string message, string title) => Shown.Add(title + ": " + message);

            public void ShowWarningDialog(string message, string title) => Shown.Add(message);
        }

        private class Lines : TraceListener
        {
            public readonly List<string> Written = new();

            public override void Write(string message) { lock (Written) Written.Add(message); }

            public override void WriteLine(string message) => Write(message);

            public bool Has(string text) { lock (Written) return Written.Exists(l => l.Contains(text)); }
        }

        [Fact]
        public async Task AFailureIsLoggedByItsSeverityAndAFailedHandlingFallsBackToTheSystemBox()
        {
            var boxes = new SystemBoxes();
            var provider = new ServiceCollection().AddErrorHandleServices().AddSingleton<IWindowsMessageBoxWrapper>(boxes).BuildServiceProvider();
            var handler = provider.GetRequiredService<IErrorHandler>();
            var logger = IdeaDiagnostics.GetLogger("tests.part035");
            var lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                await handler.HandleCriticalAsync(logger, new AggregateException(new OperationCanceledException("Stopped by the user")), "Run {Name} cancelled", new object[] { "purlin" });
                var tags = new List<SupportCenterTag> { SupportCenterTags.WeldsLabel };
                await handler.HandleErrorAsync(logger, new SupportCenterLinkedException("Weld too thin", tags) { ShowErrorDialog = false, LoggingSeverity = LogLevel.Information }, "Weld check");
                await handler.HandleErrorAsync(logger, null, "Nothing to report");
            }
            finally
            {
                Trace.Listeners.Remove(lines);
            }

            Assert.True(lines.Has("[Critical] tests.part035: Run purlin cancelled"));
            Assert.True(lines.Has("Stopped by the user"));
            Assert.True(lines.Has("[Information] tests.part035: Weld check"));
            Assert.Equal(new[] { "PrideZa Error: Argument 'exception' for error handling cannot be null. (Parameter 'exception')" }, boxes.Shown);
        }

        [Fact]
        public async Task TheSupportLinkIsBuiltFromTheTagsWhenTheTroubleshootingServiceFails()
        {
            var provider = new ServiceCollection().AddErrorHandleServices().BuildServiceProvider();
            var tags = new List<SupportCenterTag> { SupportCenterTags.Steel, SupportCenterTags.TutorialCategory };
            string url = await provider.GetRequiredService<ICloudTroubleshootingApiService>()
                .GetSupportCenterUrlFromTroubleshootingServiceAsync(tags, "WeldException", "Weld too thin", provider.GetRequiredService<ISupportCenterUrlProvider>());
            Assert.EndsWith("all?product=steel&category=tutorial", url);
        }
    }
}
