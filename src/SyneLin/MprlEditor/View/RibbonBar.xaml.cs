using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Controls;

namespace SyneLin.MprlEditor.View
{
	/// <summary>
	/// Interaction logic for RibbonBar.xaml
	/// </summary>
	public partial class Toolbar : UserControl
	{
		public Toolbar()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Hides the top row of the ribbon's root panel.
		/// </summary>
		private void RadRibbonView_Loaded(object sender, RoutedEventArgs e)
		{
			RadRibbonView rv = (sender as RadRibbonView);
			// If the ribbon template has no Grid named RootPanel, nothing is hidden.
			Grid g = rv.Template.FindName("RootPanel", rv) as Grid;
			if (g != null)
			{
				// A zero height collapses row 0 but keeps the row, so later row indexes stay the
				// same.
				g.RowDefinitions[0].Height = new GridLength(0);
			}
		}

		/// <summary>
		/// Opens the button's context menu on a left click, not only on a right click.
		/// </summary>
		private void ClickBackstage(object sender, RoutedEventArgs e)
		{
			myContextMenu.IsOpen = true;
		}
	}
}
