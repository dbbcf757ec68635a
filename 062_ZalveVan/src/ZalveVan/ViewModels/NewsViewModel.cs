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
        /// Sends a HEAD request; any exception, including a network failure, counts as not
        /// reachable.
        /// </summary>
        private static bool CheckUrlStatus(string website)
        {
            try
            {
                var request = HttpWebRequest.Create(website) as HttpWebRequest;
                request.Method = "HEAD";
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return (response.StatusCode == HttpStatusCode.OK);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void LoadRssFeed()
        {
            // Wait(5000) returns true when the check finishes within five seconds; otherwise the
            // invariant-culture value of the same resource key is used as the feed source.
            var isOnline = Task.Factory.StartNew(() => CheckUrlStatus(Properties.Resources.RssFeedUrl)).Wait(5000);
            var source = isOnline ? Properties.Resources.RssFeedUrl : Properties.Resources.ResourceManager.GetString("RssFeedUrl", CultureInfo.InvariantCulture);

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
            // of passing it to its registered handler.
            Process.Start(new ProcessStartInfo(link) { UseShellExecute = true });
        }
    }
}
