using Pelvilor.Resources.Properties;
using Xunit;

namespace ZalveVan.Tests.Part013
{
    public class ResourcesTests
    {
        [Fact]
        public void StringIsReadFromTheEmbeddedResx()
        {
            Assert.Equal("Save as", Resources.DifferentCountryCodeButtonSaveAs);
        }
    }
}
