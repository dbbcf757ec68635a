using System.Windows.Controls;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for CommandLineArgsView.xaml
	/// </summary>
	public partial class CommandLineArgsView : UserControl
	{
		/// <summary>
		/// Only loads the XAML layout; the view holds no other logic.
		/// </summary>
		public CommandLineArgsView()
		{
			this.InitializeComponent();
		}
	}
}
