using App;
using Xunit;

namespace ZalveVan.Tests.Part052
{
    public class LicenseParserTests
    {
        [Fact]
        public void LicenceTextIsRefusedWhileItsSeparatorsAndFormatsStayHidden()
        {
            var parser = new LicenseParser("Purlins|20991231;X:Wind|20991231\nPurlins 2099-12-31");

            Assert.Empty(parser.List);
            Assert.Null(parser.FindDate("Purlins"));
            Assert.Null(parser.FindExpiry("Wind"));
        }
    }
}
