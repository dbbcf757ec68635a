/*
 * Code-behind for a UserControl whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for CombinationReportSettingsView.xaml
	/// </summary>
	public partial class CombinationReportSettingsView : UserControl
	{
		public CombinationReportSettingsView()
		{
			this.InitializeComponent();
		}
	}
}
