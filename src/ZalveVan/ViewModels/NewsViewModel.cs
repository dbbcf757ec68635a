using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Data;
using Prism.Commands;
using Prism.Mvvm;

namespace ZalveVan.ViewModels
{
    /// <summary>
    /// Loads the RSS news feed and opens clicked links with the system handler.
    /// </summary>
    internal class NewsViewModel : BindableBase
    {
        private object _rssFeed;

        public NewsViewModel()
        {
            HyperlinkClickCommand = new DelegateCommand<string>(OnHyperlinkClick);
            LoadRssFeed();
        }

        public DelegateCommand<string> HyperlinkClickCommand { get; }

        public object RssFeed
        {
            get => _rssFeed;
            set
            {
                if (Equals(_rssFeed, value))
                    return;

                SetProperty(ref _rssFeed, value);
            }
        }
        /// <summary>
        /// Sends a HEAD request (a file address: opens the file); any exception, including a network
        /// failure or a missing file, counts as not reachable.
        /// </summary>
        private static bool CheckUrlStatus(string website)
        {
            try
            {
                var request = WebRequest.Create(website);
                request.Method = "HEAD";
                using (var response = request.GetResponse())
                {
                    return !(response is HttpWebResponse httpResponse) || httpResponse.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The feed's address (the RssFeedUrl setting, a relative one from the program's folder), or
        /// null when its check does not answer reachable within five seconds.
        /// </summary>
        internal static string GetReachableFeedAddress()
        {
            string address = new Uri(new Uri(AppDomain.CurrentDomain.BaseDirectory), Properties.Settings.Default.RssFeedUrl).AbsoluteUri;
            var check = Task.Factory.StartNew(() => CheckUrlStatus(address));
            return check.Wait(5000) && check.Result ? address : null;
        }

        private void LoadRssFeed()
        {
            // An unreachable feed leaves the news empty.
            var source = GetReachableFeedAddress();
            if (source == null)
                return;

            var provider = new XmlDataProvider
            {
                XPath = "//item",
                Source = new Uri(source)
            };
            // RssFeed is filled only once the provider raises DataChanged.
            provider.DataChanged += (_1, _2) => RssFeed = provider.Data;
        }

        private void OnHyperlinkClick(string link)
        {
            // Without UseShellExecute, .NET 8 would try to run the link as an executable instead
            // of passing it to its registered handler. Only absolute http or https links are opened.
            if (!Uri.TryCreate(link, UriKind.Absolute, out Uri uri)
                || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;
            Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }
    }
}
