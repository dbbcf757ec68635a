/*
 * Code-behind whose sole job is loading this view's XAML markup.
 */
using System.Windows.Controls;

namespace ZalveVan.Views
{
	// Interaction logic for FirstStartView.xaml
	public partial class FirstStartView : UserControl
	{
		public FirstStartView()
		{
			InitializeComponent();
		}
	}
}
