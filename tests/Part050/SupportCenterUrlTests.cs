using System.Collections.Generic;
using PrideZa.SupportCenterConnector;
using PrideZa.SupportCenterConnector.Exceptions;
using Xunit;

namespace ZalveVan.Tests.Part050
{
    public class SupportCenterUrlTests
    {
        private readonly SupportCenterUrlProvider provider = new SupportCenterUrlProvider();

        [Fact]
        public void ASupportUrlIsBuiltFromProductCategoryAndSearchTags()
        {
            string all = provider.GetDefaultSupportCenterUrl();
            var tags = new List<SupportCenterTag> { SupportCenterTags.Steel, SupportCenterTags.TutorialCategory };
            Assert.Equal(all + "product=steel&category=tutorial", provider.ConvertTagsToUrl(UrlConversionMode.Desktop, tags, null, null));

            tags.Add(new SupportCenterSearchTag("bolt c#"));
            string search = provider.ConvertTagsToUrl(UrlConversionMode.Desktop, tags, null, null);
            Assert.EndsWith("support-center/search?q=%20bolt%20c%23&product=steel", search);

            var labels = new List<SupportCenterTag> { SupportCenterTags.EurocodeCodeLabel, SupportCenterTags.WeldsLabel };
            Assert.Equal(all + "label=eurocode&label=welds", provider.ConvertTagsToUrl(UrlConversionMode.Desktop, labels, null, null));
        }

        [Fact]
        public void ASpecificTagWinsInCloudModeOrAloneAndTwoAreRefused()
        {
            var tags = new List<SupportCenterTag> { SupportCenterTags.Steel, SupportCenterTags.KnowledgeBaseTooltip };
            Assert.Equal(SupportCenterTags.KnowledgeBaseTooltip.SpecificUrl, provider.ConvertTagsToUrl(UrlConversionMode.Cloud, tags, null, null));
            Assert.EndsWith("product=steel", provider.ConvertTagsToUrl(UrlConversionMode.Desktop, tags, null, null));

            tags.Add(SupportCenterTags.WebView2RuntimeNotFound);
            Assert.Throws<SpecificTagIsNotValidException>(() => provider.ConvertTagsToUrl(UrlConversionMode.Cloud, tags, null, null));
            Assert.Throws<System.ArgumentException>(() => SupportCenterTags.GetSpecificTagByName(nameof(SupportCenterTags.Steel)));
        }

        [Fact]
        public void AnInvalidTagIsRefused()
        {
            Assert.Equal("label=welds", SupportCenterUrlProvider.GetValueFromTagEnum(SupportCenterTags.WeldsLabel));
            Assert.Throws<TagIsNotValidException>(() => SupportCenterUrlProvider.GetValueFromTagEnum(new SupportCenterSearchTag("welds")));
        }
    }
}
