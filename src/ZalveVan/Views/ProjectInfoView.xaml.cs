/*
 * When the view loads, it focuses the first enabled, focusable control in the main grid.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Path = System.IO.Path;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for ProjectInfoView.xaml
	/// </summary>
	public partial class ProjectInfoView
	{
		public ProjectInfoView()
		{
			InitializeComponent();

			Loaded += OnLoaded;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Only the grid's direct children are searched, in their declared order. Controls
			// nested deeper are not considered.
			var firstFocusableControl = mainGrid.Children
				.OfType<UIElement>()
				.FirstOrDefault(el => el.Focusable && el.IsEnabled);

			if (firstFocusableControl != null)
			{
				firstFocusableControl.Focus();

				if (firstFocusableControl is TextBox firstTextBox)
				{
					// Putting the caret after the existing text means typing appends to it instead
					// of inserting at the start.
					firstTextBox.CaretIndex = firstTextBox.Text.Length;
				}
			}
		}
	}
}
