/*
 * Code-behind for a project list window built on a third-party grid. It themes the grid and
 * reduces its filtering to a contains-style text match. It shows row details only for the selected
 * row. Opening a project runs the view model's open command and then closes the hosting window.
 */
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.Filtering.Editors;
using Telerik.Windows.Data;
using System;

namespace ZalveVan.Views
{
	/// <summary>
	/// Interaction logic for ProjectsManagerView.xaml
	/// </summary>
	public partial class ProjectsManagerView
	{
		public ProjectsManagerView()
		{
			// The theme and palette are set before InitializeComponent so the controls created
			// from the markup pick them up. Both are static, so they affect every such control in
			// the application.
			StyleManager.ApplicationTheme = new Windows8Theme();
			Windows8Palette.Palette.MainColor = Colors.White;
			// Before InitializeComponent the view has no resources or parent of its own, so this
			// lookup resolves from application resources. It throws if the key is missing.
			Windows8Palette.Palette.AccentColor = (Color)FindResource("AccentColor");
			Windows8Palette.Palette.BasicColor = Windows8Palette.Palette.AccentColor;
			Windows8Palette.Palette.StrongColor = Colors.Black;
			Windows8Palette.Palette.MarkerColor = Colors.Black;
			Windows8Palette.Palette.ValidationColor = Colors.Red;

			InitializeComponent();

			this.RadGridView1.FilterOperatorsLoading += OnFilterOperatorsLoading;
			this.RadGridView1.FieldFilterEditorCreated += OnFieldFilterEditorCreated;
		}		

		private void Close()
		{
			Window w = Window.GetWindow(this);
			w.Close();
		}

		private void Close_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}

		private void OnFieldFilterEditorCreated(object sender, EditorCreatedEventArgs e)
		{
			// Hiding the match-case toggle leaves string filters with their default case handling.
			if (e.Editor is StringFilterEditor filterEditor)
			{
				filterEditor.MatchCaseVisibility = Visibility.Collapsed;
			}
		}

		private void OnFilterOperatorsLoading(object sender, FilterOperatorsLoadingEventArgs e)
		{
			// Each listed operator is removed from the filter menu, and Contains becomes the first
			// default operator. Typed text is therefore matched as a substring unless the user
			// chooses something else.
			e.AvailableOperators.Remove(FilterOperator.IsEqualTo);
			e.AvailableOperators.Remove(FilterOperator.IsNotEqualTo);
			e.AvailableOperators.Remove(FilterOperator.IsGreaterThanOrEqualTo);
			e.AvailableOperators.Remove(FilterOperator.IsLessThanOrEqualTo);
			e.AvailableOperators.Remove(FilterOperator.IsNull);
			e.AvailableOperators.Remove(FilterOperator.IsNotNull);
			e.AvailableOperators.Remove(FilterOperator.IsContainedIn);
			e.AvailableOperators.Remove(FilterOperator.IsNotContainedIn);
			e.AvailableOperators.Remove(FilterOperator.DoesNotContain);
			e.AvailableOperators.Remove(FilterOperator.StartsWith);
			e.AvailableOperators.Remove(FilterOperator.EndsWith);
			e.AvailableOperators.Remove(FilterOperator.IsNotEmpty);
			e.AvailableOperators.Remove(FilterOperator.IsEmpty);
			e.AvailableOperators.Remove(FilterOperator.IsLessThan);
			e.AvailableOperators.Remove(FilterOperator.IsGreaterThan);
			e.DefaultOperator1 = FilterOperator.Contains;
		}

		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Rows without a generated container, such as virtualized off-screen rows, come back
			// null and are skipped.
			foreach (var item in this.RadGridView1.Items)
			{
				GridViewRow row = (GridViewRow)this.RadGridView1.ItemContainerGenerator.ContainerFromItem(item);
				if (row != null)
				{
					row.DetailsVisibility = Visibility.Collapsed;
				}
			}
		}

		private void OpenProject_Click(object sender, RoutedEventArgs e)
		{
			// The view model opens the selected project; the window closes after it.
			if (DataContext is ViewModels.ProjectsManagerViewModel vm && vm.OpenProjectCommand.CanExecute(RadGridView1.SelectedItems))
				vm.OpenProjectCommand.Execute(RadGridView1.SelectedItems);
			// The window closes even when the command refuses to run, for example when nothing is
			// selected.
			Close();
		}

		private void RadGridView1_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e)
		{
			// Export is offered while rows are selected.
			((DataContext as ViewModels.ProjectsManagerViewModel)?.SerializeCommand as Prism.Commands.DelegateCommandBase)?.RaiseCanExecuteChanged();
			// After the loop, only the row of the single SelectedItem shows its details. Every
			// other realized row is collapsed.
			foreach (var item in this.RadGridView1.Items)
			{
				GridViewRow row = (GridViewRow)this.RadGridView1.ItemContainerGenerator.ContainerFromItem(item);
				if (row != null)
				{
					if (this.RadGridView1.SelectedItem == item)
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
