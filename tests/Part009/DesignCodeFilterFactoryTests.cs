using System.Globalization;
using CI;
using CI.Units;
using SyneLin.WsBase.Settings;
using Xunit;

namespace ZalveVan.Tests.Part009
{
  public class DesignCodeFilterFactoryTests
  {
    /// <summary>The connection filter lists the codes the settings editor offers; the culture picks its default code and units.</summary>
    [Fact]
    public void ConnectionFilterListsItsCodesAndTheCulturePicksTheDefault()
    {
      var codes = DesignCodeFilterFactory.CreateFilterForConnection();
      Assert.Equal(new[] { CountryCode.D_AMERICAN, CountryCode.D_DEFAULT, CountryCode.D_CANADA, CountryCode.D_AUSTRALIA, CountryCode.D_RU, CountryCode.D_CHINA, CountryCode.D_INDIA, CountryCode.D_HK }, codes);

      var culture = CultureInfo.CurrentCulture;
      try
      {
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(codes, out var code, out var unit);
        Assert.Equal((CountryCode.D_AMERICAN, EUnitSystem.EUS_ImperialUS), (code, unit));

        CultureInfo.CurrentCulture = new CultureInfo("fr-CA");
        DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(codes, out code, out unit);
        Assert.Equal((CountryCode.D_CANADA, EUnitSystem.EUS_SI), (code, unit));

        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        DesignCodeFilterFactory.ResolveDefaultCodeAndUnit(codes, out code, out unit);
        Assert.Equal((CountryCode.D_DEFAULT, EUnitSystem.EUS_SI), (code, unit));
      }
      finally
      {
        CultureInfo.CurrentCulture = culture;
      }
    }
  }
}
