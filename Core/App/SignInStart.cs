using System;
using System.Windows;

namespace App
{
    /// <summary>
    /// The sign-in tool's start: the login window over SignInViewModel, on the stored sign-in form
    /// and the licence library's session; once the licence check passes (the window then closes),
    /// the module window over ModuleViewModel.
    /// </summary>
    internal static class SignInStart
    {
        [STAThread]
        private static void Main()
        {
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };
            var profileStore = new ProfileStore();
            profileStore.Initialize();
            new LoginWindow { DataContext = new SignInViewModel(LicenseStorage.LoadAuthenticationForm(), profileStore) }.ShowDialog();
            if (profileStore.IsLicensed)
            {
                new ModuleWindow { DataContext = new ModuleViewModel(LicenseStorage.LoadAuthenticationForm(), profileStore) }.ShowDialog();
            }
            application.Shutdown();
        }
    }
}
