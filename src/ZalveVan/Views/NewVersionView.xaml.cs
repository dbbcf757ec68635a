/*
 * Loads a new-version panel that exposes a download Uri parsed from a resource string, and opens a
 * clicked hyperlink's absolute address through the shell, so the system's default handler, such as
 * a browser, takes it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for NewVersionView.xaml
	/// </summary>
	public partial class NewVersionView : UserControl
	{
		public NewVersionView()
		{
			this.InitializeComponent();
		}

		public Uri NewVersionDownloadUri
		{
			get
			{
				return new Uri(ZalveVan.Properties.Resources.NewVersionDownloadWebsite);
			}
		}

		void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo((sender as System.Windows.Documents.Hyperlink).NavigateUri.AbsoluteUri) { UseShellExecute = true });
		}
	}
}
