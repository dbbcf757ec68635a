/*
 * Code-behind that only loads this view's XAML markup via InitializeComponent.
 */
using System.Windows.Controls;

namespace ZalveVan.Views
{
	// Interaction logic for CommandLineArgsView.xaml
	public partial class CommandLineArgsView : UserControl
	{
		public CommandLineArgsView()
		{
			InitializeComponent();
		}
	}
}
