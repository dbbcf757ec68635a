/*
 * Serves files from the local disk to the embedded Chromium browser under a custom URL scheme. CEF
 * calls Create for each request on that scheme. Create rebuilds a file path from the request URL
 * and percent-decodes it. If the file exists, it returns a handler that streams the file with a
 * content type chosen from its extension; otherwise it returns null and no handler is created.
 */
using CefSharp;
using System;
using System.IO;
using System.Web;

namespace Pelvilor.Common
{
    class CefSharpSchemeLocalFileHandlerFactory : ISchemeHandlerFactory
    {
        public const string SchemeName = "localfile";

        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            var uri = new Uri(request.Url);
            var fileName = uri.Host + "://" + uri.AbsolutePath;

            // udělat UrlDecode cesty k souboru
            fileName = HttpUtility.UrlDecode(fileName);

            if (File.Exists(fileName))
            {
                string mimeType;
                var fileExtension = Path.GetExtension(fileName);
                // Extensions are matched case-sensitively, so ".HTML" or ".PNG" fall through to
                // the generic binary type.
                switch (fileExtension)
                {
                    case ".html":
                        mimeType = "text/html";
                        break;
                    case ".js":
                        mimeType = "text/javascript";
                        break;
                    case ".png":
                        mimeType = "image/png";
                        break;
                    case ".css":
                        mimeType = "text/css";
                        break;
                    case ".jpg":
                    case ".jpeg":
                        mimeType = "image/jpeg";
                        break;
                    case ".appcache":
                    case ".manifest":
                        mimeType = "text/cache-manifest";
                        break;

                    default:
                        mimeType = "application/octet-stream"; //General Binary Data
                        break;
                }

                return ResourceHandler.FromFilePath(fileName, mimeType, false);
            }

            return null;
        }
    }
}
