/*
 * Hands each new result to the wall view model as side-rail results, or null for other types.
 */
using Pelvilor.CalcController.SideRails;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
	/// <summary>
	/// Interaction logic for WallResultsView.xaml
	/// </summary>
	public partial class WallResultsView
    {
		public WallResultsView()
		{
			InitializeComponent();
		}

		protected override void OnResultsChanged(CalcController.ICheckResults newResults)
		{
			// DataContext is not set in this class, so results are dropped until a
			// WallResultsViewModel is assigned.
			if (DataContext is WallResultsViewModel vm)
				vm.Results = newResults as SideRailsResults;
		}

	}
}
