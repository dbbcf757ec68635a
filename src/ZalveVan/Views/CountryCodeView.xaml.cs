using System.Windows.Controls;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for CountryCodeView.xaml
	/// </summary>
	public partial class CountryCodeView : UserControl
	{
		/// <summary>
		/// Loads the national code radio buttons, CZ through CEN, from XAML.
		/// </summary>
		public CountryCodeView()
		{
			this.InitializeComponent();
		}
	}
}
