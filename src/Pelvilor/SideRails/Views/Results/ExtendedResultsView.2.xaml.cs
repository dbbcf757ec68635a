/*
 * Shows extended side-rail results. It creates its own view model and passes new results to it.
 */
using Pelvilor.CalcController.Purlins;
using Pelvilor.SideRails.ViewModels.Results;
using System.Windows;

namespace Pelvilor.SideRails.Views.Results
{
    /// <summary>
    /// Interaction logic for ExtendedResultsView.xaml
    /// </summary>
    public partial class ExtendedResultsView : ResultsControl
    {
        public ExtendedResultsView()
        {
            InitializeComponent();
            DataContext = new ExtendedResultsViewModel();
        }

        protected override void OnResultsChanged(CalcController.ICheckResults newResults)
        {
            var viewModel = DataContext as ExtendedResultsViewModel;
            if (viewModel != null)
                viewModel.Results = newResults as SameSpanResultsExtended;
        }
    }
}
