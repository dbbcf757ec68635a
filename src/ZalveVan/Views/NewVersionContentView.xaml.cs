/*
 * Loads a new-version panel that exposes a download Uri built from a resource string; its
 * hyperlink handler ignores the clicked address and opens the Current_version.html help page.
 */
using System;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for NewVersionContentView.xaml
	/// </summary>
	public partial class NewVersionContentView : UserControl
	{
		public NewVersionContentView()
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
			Pelvilor.Common.Help.ShowHelp("Current_version.html");
		}
	}
}
