using System.Windows;

namespace App
{
    /// <summary>
    /// The sign-in window over SignInViewModel: the view model reads its two password boxes and
    /// closes it after a successful licence check.
    /// </summary>
    internal partial class LoginWindow : Window
    {
        public LoginWindow()
        {
            InitializeComponent();
        }

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((SignInViewModel)DataContext).AuthPasswordChangedCommand.Execute(sender);
        }
    }
}
