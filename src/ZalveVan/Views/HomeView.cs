/*
 * Loads the home view and hides its recent-files expander when the command-line arguments contain
 * "norecentfiles".
 */
using System.Windows.Controls;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for HomeView.xaml
	/// </summary>
	public partial class HomeView : UserControl
	{
		public HomeView()
		{
			this.InitializeComponent();
			if (Pelvilor.Common.CommandLineArgs.Contains("norecentfiles"))
			{
				this.recentFilesExpander.Visibility = System.Windows.Visibility.Collapsed;
			}
		}
	}
}
