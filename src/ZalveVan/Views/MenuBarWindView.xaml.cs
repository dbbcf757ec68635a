using System.Windows.Controls;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for MenuBarWindView.xaml
	/// </summary>
	public partial class MenuBarWindView : UserControl
	{
		/// <summary>
		/// Only loads the XAML layout; the view holds no other logic.
		/// </summary>
		public MenuBarWindView()
		{
			this.InitializeComponent();
		}
	}
}
