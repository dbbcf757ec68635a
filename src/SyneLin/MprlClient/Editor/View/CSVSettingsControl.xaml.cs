using System.Windows.Controls;

namespace SyneLin.MprlClient.Editor.View
{
	/// <summary>
	/// Interaction logic for CSVSettingsControl.xaml
	/// </summary>
	public partial class CSVSettingsControl : UserControl
	{
		public CSVSettingsControl()
		{
			// InitializeComponent loads the XAML layout; named elements are null before it runs.
			InitializeComponent();
		}
	}
}
