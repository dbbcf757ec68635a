/*
 * Loads the view's XAML and exposes four static labels, each the localized Steel resource string
 * followed by a space and a grade, such as " S300".
 */
namespace ZalveVan.Views
{

	/// <summary>
	/// Interaction logic for FirstStartView.xaml
	/// </summary>
	public partial class FirstStartView
	{
		public FirstStartView()
		{
			InitializeComponent();
		}

		public static string S300
		{
			get
			{
				return Pelvilor.Resources.Properties.Resources.Steel + " S300";
			}
		}
		public static string S350
		{
			get
			{
				return Pelvilor.Resources.Properties.Resources.Steel + " S350";
			}
		}
		public static string S400
		{
			get
			{
				return Pelvilor.Resources.Properties.Resources.Steel + " S400";
			}
		}
		public static string S450
		{
			get
			{
				return Pelvilor.Resources.Properties.Resources.Steel + " S450";
			}
		}
	}
}
