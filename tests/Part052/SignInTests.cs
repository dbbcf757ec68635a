using System;
using App;
using Xunit;

namespace ZalveVan.Tests.Part052
{
    public class SignInTests
    {
        [Fact]
        public void TheLicenceExpiryIsReadFromItsFivePartDateTextAndOtherTextGivesNone()
        {
            Assert.Equal(new DateTime(2025, 3, 15), SignInViewModel.ParseExpiryDate("Mon Mar 15 10:00:00 2025"));
            Assert.Null(SignInViewModel.ParseExpiryDate("2025-03-15 10:00:00"));
            Assert.Throws<FormatException>(() => SignInViewModel.ParseExpiryDate("Mon Xyz 15 10:00:00 2025"));
        }
    }
}
