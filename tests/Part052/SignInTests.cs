using System;
using System.ComponentModel;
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

        [Fact]
        public void AnEmptyUserNameKeepsTheSignInButtonDisabled()
        {
            var form = new License.AuthenticationForm { UserCredentials = new License.UserCredentials(), ProxySettings = new License.ProxySettings() };
            var profileStore = new ProfileStore();
            profileStore.Initialize();
            var viewModel = new SignInViewModel(form, profileStore);
            IDataErrorInfo errors = viewModel;

            Assert.Equal("Enter your user name.", errors["UserName"]);
            Assert.False(viewModel.SubmitIsEnabled);
            Assert.Equal(string.Empty, viewModel.ExpiryDate);

            viewModel.UserName = "engineer";
            Assert.Null(errors["UserName"]);
            Assert.True(viewModel.SubmitIsEnabled);
        }
    }
}
