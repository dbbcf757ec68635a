/*
 * Code-behind that only builds the view from its XAML markup.
 */
using System.Windows.Controls;

namespace ZalveVan.Views
{
	// Interaction logic for CountryCodeView.xaml
	public partial class CountryCodeView : UserControl
	{
		public CountryCodeView()
		{
			InitializeComponent();
		}
	}
}
