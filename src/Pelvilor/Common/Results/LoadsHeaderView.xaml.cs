using System.Windows.Controls;

namespace Pelvilor.Common.Results
{
	/// <summary>
	/// Interaction logic for LoadsHeaderView.xaml
	/// </summary>
	public partial class LoadsHeaderView : UserControl
	{
		public LoadsHeaderView()
		{
			// Builds the XAML-defined child controls; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
