using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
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

        [Fact]
        public void AFeedLinkThatIsNoWebAddressIsNotOpened()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string program = Path.Combine(folder, "item.sh");
            string opened = Path.Combine(folder, "opened");
            File.WriteAllText(program, "#!/bin/sh\ntouch \"" + opened + "\"\n");
            File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            try
            {
                // The view model's constructor reads the feed through WPF; the click alone is run here.
                var news = (NewsViewModel)RuntimeHelpers.GetUninitializedObject(typeof(NewsViewModel));
                typeof(NewsViewModel).GetMethod("OnHyperlinkClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(news, new object[] { program });
                for (int i = 0; i < 30 && !File.Exists(opened); i++)
                    Thread.Sleep(100);
                Assert.False(File.Exists(opened));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
