namespace ZalveVan.Views
{
	using System.Windows;
	using System.Windows.Controls;

	/// <summary>
	/// Interaction logic for UserInfoView.xaml
	/// </summary>
	public partial class UserInfoView : UserControl
	{
		/// <summary>
		/// Only loads the markup; no behaviour is added in code.
		/// </summary>
		public UserInfoView()
		{
			this.InitializeComponent();
		}
	}
}
