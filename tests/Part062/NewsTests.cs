using System.Linq;
using System.Xml.Linq;
using ZalveVan.Properties;
using ZalveVan.ViewModels;
using Xunit;

namespace ZalveVan.Tests.Part062
{
    public class NewsTests
    {
        [Fact]
        public void TheNewsFeedIsReadFromTheSettingsAddressOnlyWhenItsCheckFindsIt()
        {
            string address = NewsViewModel.GetReachableFeedAddress();
            Assert.NotNull(address);
            Assert.NotEmpty(XDocument.Load(address).Descendants("item").Select(i => i.Element("title").Value));

            string saved = Settings.Default.RssFeedUrl;
            try
            {
                Settings.Default.RssFeedUrl = "News/missing.xml";
                Assert.Null(NewsViewModel.GetReachableFeedAddress());
            }
            finally
            {
                Settings.Default.RssFeedUrl = saved;
            }
        }
    }
}
