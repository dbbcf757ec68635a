using System;
using System.IO;
using App;
using Xunit;

namespace ZalveVan.Tests.Part052
{
    [Collection("LocalApplicationData")]
    public class LicenseStorageTests
    {
        [Fact]
        public void SignInStateIsStoredReadBackAndResetWhenTheFileIsDamaged()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string saved = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", root);
            try
            {
                string path = Path.Combine(root, "Pelvilor", "Authentication.xml");

                var form = LicenseStorage.LoadAuthenticationForm();
                Assert.False(form.SignedIn);
                Assert.True(form.RememberMe);
                Assert.True(File.Exists(path));

                form.SignedIn = true;
                form.UserCredentials.UserName = "engineer";
                LicenseStorage.SaveAuthenticationForm(path, form);
                var again = LicenseStorage.LoadAuthenticationForm();
                Assert.True(again.SignedIn);
                Assert.Equal("engineer", again.UserCredentials.UserName);

                File.WriteAllText(path, "<AuthenticationForm");
                var reset = LicenseStorage.LoadAuthenticationForm();
                Assert.False(reset.SignedIn);
                Assert.Equal(string.Empty, reset.UserCredentials.UserName);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", saved);
                if (Directory.Exists(root))
                    Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AStoredPasswordThatCannotBeUnprotectedReadsAsEmpty()
        {
            Assert.Equal(0, ProtectedStringCodec.UnprotectSecureString("not a protected value").Length);
            Assert.Equal("secret", ProtectedStringCodec.ConvertToPlainText(ProtectedStringCodec.ToSecureString("secret")));
        }
    }
}
