// Stand-in for CefSharp (the Chromium browser engine for .NET): its settings, start-up, context menu
// and custom scheme types. No browser engine runs here: Initialize only marks it started.
using System;
using System.Collections.Generic;
using System.IO;

namespace CefSharp
{
    public static class Cef
    {
        public static bool IsInitialized { get; private set; }

        public static bool Initialize(CefSettings settings, bool performDependencyCheck, IBrowserProcessHandler browserProcessHandler)
        {
            IsInitialized = true;
            return true;
        }
    }

    public static class CefSharpSettings
    {
        public static bool SubprocessExitIfParentProcessClosed { get; set; }
    }

    public enum LogSeverity
    {
        Default,
        Disable,
    }

    public class CefSettings
    {
        public string CachePath { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string Locale { get; set; }

        public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        private readonly List<CefCustomScheme> schemes = new List<CefCustomScheme>();

        public void RegisterScheme(CefCustomScheme scheme)
        {
            schemes.Add(scheme);
        }

        public void DisableGpuAcceleration()
        {
            CefCommandLineArgs["disable-gpu"] = "1";
        }
    }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }

        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
    }

    public interface IBrowserProcessHandler
    {
    }

    public interface IWebBrowser
    {
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IResourceHandler : IDisposable
    {
    }

    public interface ISchemeHandlerFactory
    {
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    /// <summary>Answers a request with a stream and its MIME type.</summary>
    public class ResourceHandler : IResourceHandler
    {
        public ResourceHandler(string mimeType, Stream stream)
        {
            MimeType = mimeType;
            Stream = stream;
        }

        public string MimeType { get; }

        public Stream Stream { get; }

        public static ResourceHandler FromFilePath(string fileName, string mimeType, bool autoDisposeStream)
        {
            return new ResourceHandler(mimeType, new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read));
        }

        public void Dispose()
        {
            Stream.Dispose();
        }
    }

    public enum CefMenuCommand
    {
        Print,
    }

    [Flags]
    public enum CefEventFlags
    {
        None = 0,
    }

    public interface IContextMenuParams
    {
    }

    public interface IRunContextMenuCallback
    {
    }

    public interface IMenuModel
    {
        bool Clear();

        bool AddItem(CefMenuCommand commandId, string label);
    }

    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);

        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);

        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);

        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }

    public interface IPrintToPdfCallback : IDisposable
    {
        bool IsDisposed { get; }

        void OnPdfPrintFinished(string path, bool ok);
    }

    public enum CefPdfPrintMarginType
    {
        Default,
        Custom,
    }

    /// <summary>Page size and margins in inches, and the header and footer of a PDF print.</summary>
    public class PdfPrintSettings
    {
        public double PaperWidth { get; set; }
        public double PaperHeight { get; set; }
        public CefPdfPrintMarginType MarginType { get; set; }
        public double MarginLeft { get; set; }
        public double MarginTop { get; set; }
        public double MarginRight { get; set; }
        public double MarginBottom { get; set; }
        public bool DisplayHeaderFooter { get; set; }
        public string HeaderTemplate { get; set; }
        public string FooterTemplate { get; set; }
        public bool PrintBackground { get; set; }
    }
}
