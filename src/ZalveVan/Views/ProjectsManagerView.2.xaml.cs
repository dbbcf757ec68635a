/*
 * Code-behind for a Telerik grid of projects. The constructor sets the application-wide Windows8
 * theme and palette, then hooks filter events so that text filters start on Contains and hide the
 * match-case option. The Loaded and cell-selection handlers walk the grid's items so that only the
 * selected row shows its details. The Close and OpenProject buttons both close the window that
 * hosts this control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Filtering.Editors;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for ProjectsManagerView.xaml
	/// </summary>
	public partial class ProjectsManagerView : UserControl
	{
		public ProjectsManagerView()
		{
			// The theme and palette are set before InitializeComponent, so they are already in
			// place when the XAML controls are built.
			StyleManager.ApplicationTheme = new Windows8Theme();
			Windows8Palette.Palette.MarkerColor = Colors.Black;
			Windows8Palette.Palette.AccentColor = Color.FromRgb(0xf4, 0xcf, 0x47);
			// StrongColor copies the accent color set just above, so both use the same yellow.
			Windows8Palette.Palette.StrongColor = Windows8Palette.Palette.AccentColor;
			Windows8Palette.Palette.MainColor = Colors.White;
			Windows8Palette.Palette.BasicColor = Colors.White;
			Windows8Palette.Palette.ValidationColor = Colors.Red;

			InitializeComponent();

			RadGridView1.FilterOperatorsLoading += this.OnFilterOperatorsLoading;

			this.RadGridView1.FieldFilterEditorCreated += this.OnFieldFilterEditorCreated;
		}


		private void Close()
		{
			Window.GetWindow(this).Close();
		}

		private void Close_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void OnFieldFilterEditorCreated(object sender, EditorCreatedEventArgs e)
		{
			// Only text columns produce a StringFilterEditor, so every other editor type passes
			// through unchanged.
			var editor = e.Editor as StringFilterEditor;
			if (editor != null)
			{
				editor.MatchCaseVisibility = System.Windows.Visibility.Hidden;
			}
		}

		void OnFilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
		{
			e.DefaultOperator1 = FilterOperator.Contains;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			foreach (var item in RadGridView1.Items)
			{
				// ContainerFromItem returns null for items that have no generated row, and those
				// items are skipped.
				var row = (GridViewRow)RadGridView1.ItemContainerGenerator.ContainerFromItem(item);

				if (row != null)
				{
					row.DetailsVisibility = Visibility.Collapsed;
				}
			}
		}

		private void OpenProject_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void RadGridView1_SelectedCellsChanged(object sender, Telerik.Windows.Controls.GridView.GridViewSelectedCellsChangedEventArgs e)
		{
			foreach (var item in RadGridView1.Items)
			{
				var row = (GridViewRow)RadGridView1.ItemContainerGenerator.ContainerFromItem(item);

				if (row != null)
				{
					// The selected item's row shows its details and every other generated row
					// collapses. With no selection, all generated rows collapse.
					if (RadGridView1.SelectedItem == item)
					{
						row.DetailsVisibility = Visibility.Visible;
					}
					else
					{
						row.DetailsVisibility = Visibility.Collapsed;
					}
				}
			}
		}
	}
}
