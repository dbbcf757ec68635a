using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Xunit;

namespace ZalveVan.Tests.Part056
{
    public class ProfilesTests
    {
        [Fact]
        public void ASectionIsFoundByItsNameInTheCatalogueOfItsType()
        {
            Assert.Equal(ProfileType.I, "HEA200".GetProfileType(CountryCode.Cz));
            Assert.Equal(0.2, "IPE200".GetProfileChars(CountryCode.Cz).Values[0], 10);
            Assert.Equal(0.005, "SHS70/70/5.0".GetProfileChars(CountryCode.Cz).Values[1], 10);
            Assert.Throws<DataModelException>(() => "IPE999".GetProfileChars(CountryCode.Cz));
        }
    }
}
