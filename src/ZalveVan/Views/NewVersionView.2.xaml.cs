/*
 * Exposes the new-version address from FileVersionWatcher as a Uri for binding. When a hyperlink
 * is clicked, its address is opened through the shell, which hands it to the system's default
 * handler.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
    public partial class NewVersionView : UserControl
    {
        public NewVersionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new Uri is built from the string on each read.
        /// </summary>
        public Uri NewVersionDownloadUri { get => new Uri(FileVersionWatcher.NewVersionUri);}

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var hyperLink = sender as Hyperlink;
            Process.Start(new ProcessStartInfo(hyperLink.NavigateUri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
