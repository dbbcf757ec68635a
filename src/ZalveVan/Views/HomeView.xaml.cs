/*
 * Home view code-behind that loads its XAML and may collapse the recent-files expander.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace ZalveVan.Views
{
	// Interaction logic for HomeView.xaml
	public partial class HomeView : UserControl
	{
		public HomeView()
		{
			InitializeComponent();
			// The expander is hidden only when parsing succeeds and yields true.
			if (bool.TryParse("TemporaryFixtures", out bool hideRecentFiles) && hideRecentFiles)
			{
				recentFilesExpander.Visibility = Visibility.Collapsed;
			}
		}
	}
}
