using System.Globalization;
using Xunit;

namespace ZalveVan.Tests.Part017
{
    public class ReportToolsExtensionMethodsTests
    {
        [Fact]
        public void ADottedDecimalKeepsItsValueUnderACommaCulture()
        {
            CultureInfo before = CultureInfo.CurrentCulture;
            var commaCulture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            commaCulture.NumberFormat.NumberDecimalSeparator = ",";
            commaCulture.NumberFormat.NumberGroupSeparator = ".";
            try
            {
                CultureInfo.CurrentCulture = commaCulture;
                Assert.Equal("2,50", PrideZa.ReportTools.ExtensionMethods.CustomFormat("2.5"));
            }
            finally
            {
                CultureInfo.CurrentCulture = before;
            }
        }
    }
}
