using System.Windows.Controls;

namespace Pelvilor.Common.SideRailsDesigner
{
	/// <summary>
	/// Interaction logic for CladdingWarningsDialog.xaml
	/// </summary>
	public partial class CladdingWarningsDIalog : UserControl
	{
		public CladdingWarningsDIalog()
		{
			// Loads the XAML-defined content; skipping it leaves the dialog blank.
			InitializeComponent();
		}

	}
}
