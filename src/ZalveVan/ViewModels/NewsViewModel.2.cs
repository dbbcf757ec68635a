/*
 * Loads RSS news items for display and opens clicked links in the default browser. At construction
 * a HEAD request checks whether the online feed answers, and the local offline XML file is used if
 * it does not. An XmlDataProvider selects the feed's item elements and publishes them through
 * RssFeed whenever its data changes, while HyperlinkClickCommand hands only absolute http or https
 * links to the shell.
 */
using Prism.Commands;
using System;
using System.Windows;
using System.IO;
using System.Net;
using Prism.Mvvm;
using System.Threading.Tasks;
using System.Diagnostics;

namespace ZalveVan.ViewModels
{
    /// <summary>
    /// Model pro obsah RSS zpráv z webu a tlačítek pod nimi.
    /// </summary>
    /// <seealso cref="Prism.Mvvm.BindableBase" />
    internal sealed class NewsViewModel : BindableBase
    {
        #region === Fields ===
        private readonly DelegateCommand<string> hyperlinkClickCommand;
        private object rssFeed;
        #endregion

        #region === .Ctors ===
        public NewsViewModel()
        {
            hyperlinkClickCommand = new DelegateCommand<string>(cmd_HyperlinkClick);
            cmd_ReadRssFeedAsync();
        }
        #endregion

        #region === Properties ===
        public DelegateCommand<string> HyperlinkClickCommand => hyperlinkClickCommand;

        public object RssFeed
        {
            get { return rssFeed; }
            set { SetProperty(ref rssFeed, value, nameof(RssFeed)); }
        }
        #endregion

        #region === Implementation ===

        /// <summary>
        /// Pinguje, zda se dá připojit ke stránce, v udané uri.
        /// </summary>
        private static bool isConnected(string uri)
        {
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(uri);
                // HEAD asks only for the status, so the page body is not downloaded; only a 200
                // answer counts as connected, and any exception, including an error status, yields
                // false.
                req.Method = "HEAD";
                using (var resp = (HttpWebResponse)req.GetResponse())
                    return resp.StatusCode == HttpStatusCode.OK;
            }
            catch
            {
                return false;
            }
        }

        private void cmd_ReadRssFeedAsync()
        {
            var self = this;

            var connectionCheck = Task.Factory.StartNew(() => isConnected("http://www.news-feed.example/2018/en/news-en/"));
            // This waits on the constructing thread for up to 5000 ms; a timeout or a false result
            // both choose the offline file under the current directory.
            string resource = connectionCheck.Wait(5000) && connectionCheck.Result
                ? "http://www.news-feed.example/2018/en/news-en/"
                : Path.Combine(Environment.CurrentDirectory, @"Offline assets\WebContent\RSSFeedOffline.xml");

            var provider = new System.Windows.Data.XmlDataProvider() { XPath = "rss/channel/item" };
            provider.Source = new Uri(resource);
            // RssFeed stays null until the provider raises DataChanged.
            provider.DataChanged += delegate { self.RssFeed = provider.Data; };
        }

        private void cmd_HyperlinkClick(string parameter)
        {
            // Relative URIs and schemes other than http and https are ignored without any message.
            if (!Uri.TryCreate(parameter, UriKind.Absolute, out Uri uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;
            var process = Process.Start(new ProcessStartInfo(parameter) { UseShellExecute = true });
        }
        #endregion
    }
}
